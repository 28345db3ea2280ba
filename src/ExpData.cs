/*
 * Serializable row of four per-level integers: Level, MaxExp, Probability and man_Count.
 */
using UnityEngine;

[System.Serializable]
public class ExpData
{
	public int  Level;
	public int  MaxExp;
	public int 	Probability;
	public int  man_Count;
}
