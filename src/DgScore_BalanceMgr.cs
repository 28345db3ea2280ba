/*
 * Four plain records, each pairing an mMeter or mContinuousWinCount value with exp, coin or
 * commission amounts.
 */
using UnityEngine;

public class DgExp
{	
	public int mMeter; 
	public int mExp;
}

public class DgCoin
{	
	public int mMeter; 
	public int mCoin;
}

public class MultiExp
{
	public int mContinuousWinCount;
	public int mExp;
}

public class MultiCoin
{
	public int mContinuousWinCount;
	public int mCoin;
	public int mComission;
}
