using UnityEngine;

public class ANS_BUY_EXP_CUPON_ITEM : PACKET
{
	public byte AnsCode;
	
	public enum eAnsCode
	{
		BUY_EXP_CUPON_SUCCESS 		= 0,	// 경험치 쿠폰구입 성공
		BUY_EXP_CUPON_MONEY_ERROR	= 1,	// 경험치 쿠폰구입 실패 - 돈부족
		BUY_EXP_CUPON_FAIL			= 2,	// 경험치 쿠폰구입 실패 - 기타
	}
	
	
	/// <summary>
	/// Reply carries only the one-byte result code, with no updated balance.
	/// </summary>
	public ANS_BUY_EXP_CUPON_ITEM( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		
		Release_ANS();
	}
}
