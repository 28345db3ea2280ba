using UnityEngine;

public class ANS_DART_THROW_INFO : PACKET
{
	public byte AnsCode;
	public byte DartCount;
	public byte IsCharged;
	public uint	ObtainItemCode;
	public long tmCurrent;
	public long tmLastDartDate;
	
	public enum eAnsCode
	{
		DART_THROW_SUCCESS 				= 0,	// 다트 획득 성공
		DART_THROW_SUCCESS_COIN_OVER	= 1,	// 다트 획득 성공 - 코인 최대치
		DART_THROW_SUCCESS_CASH_OVER	= 2,	// 다트 획득 성공 - 캐쉬 최대치
		DART_THROW_SUCCESS_ITEM_OVER	= 3,	// 다트 획득 성공 - 아이템 최대치
		DART_THROW_NOT_DART_ERROR		= 4,	// 다트가 없어서 실패.
		DART_THROW_FAIL					= 5,	// 다트 획득 실패
	}	
	
	
	/// <summary>
	/// Codes 1 to 3 are still successes, so a check for success must accept values 0 through 3, not
	/// just 0. ObtainItemCode sits between IsCharged and the two times.
	/// </summary>
	public ANS_DART_THROW_INFO( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		GetData( ref DartCount );
		GetData( ref IsCharged );
		GetData( ref ObtainItemCode );
		GetData( ref tmCurrent );
		GetData( ref tmLastDartDate );
		
		Release_ANS();
	}
}
