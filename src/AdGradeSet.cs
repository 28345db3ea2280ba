/// <summary>
/// Per adventure stage (0 to 4), the percent of the map time that must be left at the clear for
/// grade S, A and B; less than B gives C.
/// </summary>
public class AdGradeSet
{
	public int[] S_Percent = new int[5];
	public int[] A_Percent = new int[5];
	public int[] B_Percent = new int[5];
}
