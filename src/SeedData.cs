/*
 * Serializable seed record: prices, level, character prices, and fixed-length arrays of
 * experience, care and character values; the finalizer drops the arrays.
 */
using UnityEngine;

[System.Serializable]
public class SeedData
{
	public int mCode;
	public int mCoin;
	public int mCash;
	public int mLevel;
	
	public int mCharCoin;
	public int mCharCash;
	
	public int[] mExp			= new int[4];
	public int[] mLackCareMin   = new int[4];
	public int[] mCareCoin      = new int[4];
	public int[] mCharCode      = new int[3]; // 3종
	public int[] mCharMin       = new int[2];

	~SeedData()
    {
        mExp = null;
        mLackCareMin = null;
        mCareCoin = null;
        mCharCode = null;
        mCharMin = null;
	}
}
