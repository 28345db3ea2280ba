/// <summary>
/// What Command_BlocksBombing fires: the item code used (0 when none), the block sort that decides
/// the blast, and the target cell.
/// </summary>
public class G5_Bomb_Attribute
{
	public int				_BombID;
	public enum_G5_Block	_Sort;
	public int				_TargetScale_Width;
	public int				_TargetScale_Height;
}
