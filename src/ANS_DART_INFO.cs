/*
 * Reads dart status: a result code, the dart count, a charge flag byte, then two long timestamps,
 * the current time before the last dart date.
 */
using UnityEngine;

public class ANS_DART_INFO : PACKET
{
	public byte AnsCode;
	public byte DartCount;
	public byte IsCharged;
	public long tmCurrent;
	public long tmLastDartDate;
	
	public enum eAnsCode
	{
		DART_INFO_SUCESS		= 0,	// 다트 획득 성공
		DART_INFO_FAIL			= 1,	// 다트 획득 실패
	}	
	
	
	public ANS_DART_INFO( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		GetData( ref DartCount );
		GetData( ref IsCharged );
		GetData( ref tmCurrent );
		GetData( ref tmLastDartDate );
		
		Release_ANS();
	}
}
