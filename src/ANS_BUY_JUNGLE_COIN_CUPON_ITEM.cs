using UnityEngine;

public class ANS_BUY_JUNGLE_COIN_CUPON_ITEM : PACKET
{
	public byte AnsCode;
	
	public enum eAnsCode
	{
		BUY_JUNGLE_COIN_CUPON_SUCCESS		= 0,	// 정글코인 쿠폰구입 성공
		BUY_JUNGLE_COIN_CUPON_MONEY_ERROR	= 1,	// 정글코인 쿠폰구입 실패 - 돈부족
		BUY_JUNGLE_COIN_CUPON_FAIL			= 2,	// 정글코인 쿠폰구입 실패 - 기타
	}
	
	
	/// <summary>
	/// Reply carries only the one-byte result code, compared against eAnsCode.
	/// </summary>
	public ANS_BUY_JUNGLE_COIN_CUPON_ITEM( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		
		Release_ANS();
	}
}
