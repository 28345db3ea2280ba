/*
 * Reads a coin gift-card purchase reply in the same layout as the cash gift-card reply: result
 * code, bonus coin, then a jungle cash code.
 */
using UnityEngine;

public class ANS_BUY_JUNGLE_COIN_GIFTCARD_ITEM : PACKET
{
	public byte AnsCode;
	public uint BonusCoin;
	public uint JungleCashCode;
	
	public enum eAnsCode
	{
		BUY_JUNGLE_COIN_GIFTCARD_SUCCESS		= 0,	// 정글코인 기프트카드구입 성공
		BUY_JUNGLE_COIN_GIFTCARD_MONEY_ERROR	= 1,	// 정글코인 기프트카드구입 실패 - 돈부족
		BUY_JUNGLE_COIN_GIFTCARD_FAIL			= 2,	// 정글코인 기프트카드구입 실패 - 기타
		/// <summary>
		/// These five values match the cash gift-card enum one for one, so a given code byte means
		/// the same outcome in both replies.
		/// </summary>
		INVALID_TICKET							= 3,
		CANCEL									= 4,
	}	
	
	
	public ANS_BUY_JUNGLE_COIN_GIFTCARD_ITEM( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		GetData( ref BonusCoin );
		GetData( ref JungleCashCode );
		
		Release_ANS();
	}
}
