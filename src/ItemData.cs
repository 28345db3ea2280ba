/*
 * Serializable item record with code, type, value, coin and cash prices, and extra values with
 * their percents.
 */
using UnityEngine;

[System.Serializable]
public class ItemData
{
	/// <summary>
	/// Sets the length of both extra arrays, six each.
	/// </summary>
	public const int cExtraCount = 6;
		
	public int mCode;	
	public  Type	    mType;
	public int mValue;
	public int mCoin;
	public int mCash;
	
	public int[] mExtraValues   = new int[cExtraCount];
	public int[] mExtraPercents = new int[cExtraCount];
		
	public enum Type
	{
		CoinCoupon = 0,
		Exp,
		CoinGiftCard,
		CashGiftCard,
		RareBell,
		TimeUpAdv,
		RareBlock,
		BettingUp,
		UnlimitHintAndMix,
		MysteryBomb,
		CashDart,
		TimeUpNonStop,
		CashCoupon
	}

}
