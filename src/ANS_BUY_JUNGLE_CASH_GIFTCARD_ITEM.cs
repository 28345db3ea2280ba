/*
 * Reads a cash gift-card purchase reply: a result code, a bonus coin value and a jungle cash code,
 * each taken by one GetData call in field order.
 */
using UnityEngine;

public class ANS_BUY_JUNGLE_CASH_GIFTCARD_ITEM : PACKET
{
	public byte AnsCode;
	public uint BonusCoin;
	public uint JungleCashCode;
	
	public enum eAnsCode
	{
		BUY_JUNGLE_CASH_GIFTCARD_SUCCESS		= 0,	// 정글캐쉬 기프트카드구입 성공
		BUY_JUNGLE_CASH_GIFTCARD_MONEY_ERROR	= 1,	// 정글캐쉬 기프트카드구입 실패 - 돈부족
		BUY_JUNGLE_CASH_GIFTCARD_FAIL			= 2,	// 정글캐쉬 기프트카드구입 실패 - 기타
		/// <summary>
		/// AnsCode is a byte, so matching it against these enum values needs a cast; 3 and 4 carry
		/// no description here.
		/// </summary>
		INVALID_TICKET							= 3,
		CANCEL									= 4,
	}	
	
	
	public ANS_BUY_JUNGLE_CASH_GIFTCARD_ITEM( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		GetData( ref BonusCoin );
		GetData( ref JungleCashCode );
		
		Release_ANS();
	}
}
