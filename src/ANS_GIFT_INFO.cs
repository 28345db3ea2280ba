/*
 * Reads the gift list: a result code, a count, then eight GIFT_INFO slots, each with a uid, a
 * code, a 32-length sender nickname and a new flag.
 */
using UnityEngine;

public class GIFT_INFO
{
	public uint  Gift_Uid	  ;
	public uint Code;
	public string SendNickName	;
	public byte Is_New			;
}

public class ANS_GIFT_INFO : PACKET 
{
	public byte AnsCode;
	public uint Count;			//8개 max 받을수 있삼
	public GIFT_INFO[] GiftInfo = new GIFT_INFO[8];
	
	public enum eAnsCode
	{
		GIFT_INFO_SUCCESS	= 0,	//선물 정보 readsuccess
		GIFT_INFO_FAIL		= 1,	//선물 정보 readfaiil
	}
	
	

	public ANS_GIFT_INFO( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		
		GetData( ref Count );
		
		// All eight slots are allocated and read whatever Count holds, so the layout always has
		// eight entries.
		for( int i = 0; i < 8; ++i )
		{
			GiftInfo[i] = new GIFT_INFO();
			GetData( ref GiftInfo[i].Gift_Uid   );
			GetData( ref GiftInfo[i].Code );
			GetData( ref GiftInfo[i].SendNickName, 32 );
			GetData( ref GiftInfo[i].Is_New );
		}
		
		Release_ANS();
	}
}
