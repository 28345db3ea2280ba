/*
 * Serializable pot record: code, coin and cash prices, and level.
 */
using UnityEngine;

[System.Serializable]
public class PotData
{
	public int mCode;
	public int mCoin;
	public int mCash;
	public int mLevel;
}
