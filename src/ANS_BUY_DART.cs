/*
 * Reads the server's reply to a dart purchase: a result code, the new dart count and a jungle cash
 * amount, taken by GetData in that order.
 */
using UnityEngine;

public class ANS_BUY_DART : PACKET
{
	public byte AnsCode;
	public byte DartCount;
	public uint JungleCash;
	
	public enum eAnsCode
	{
		BUY_DART_SUCCESS 		= 0,	// 다트구입 성공
		BUY_DART_MONEY_ERROR	= 1,	// 다트구입 실패 - 돈부족
		BUY_DART_FAIL			= 2,	// 다트구입 실패 - 기타
	}	
	
	public ANS_BUY_DART( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		GetData( ref DartCount );
		GetData( ref JungleCash );
		
		Release_ANS();
	}
}
