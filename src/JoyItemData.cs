/*
 * Serializable joypot item record: code, type, coin and cash prices, and level.
 */
using UnityEngine;

[System.Serializable]
public class JoyItemData
{

	public int mCode;
	public JoyItemData.Type  mType;
	public int mCoin;
	public int mCash;
	public int mLevel;

	public enum Type
	{
		MaxLevel = 0,
		BadChar,
		GoodChar,
		NormalChar,
		Count
	}
}
