using UnityEngine;

/// <summary>
/// One item code and how many of it the user has, in wire order. A struct, because
/// GlobalMyInfo's free-item array is written without new.
/// </summary>
public struct HAVE_ITEM_INFO
{
	public uint Code;
	public uint Count;
}

public class ANS_HAVE_ITEM : PACKET
{
	public byte AnsCode;
	public HAVE_ITEM_INFO[] ItemInfo;
	
	public enum eAnsCode
	{
		HAVE_ITEM_SUCCESS	= 0,	// 아이템 보유 갯수 read success
		HAVE_ITEM_FAIL		= 1,	// 아이템 보유 갯수 read fail
	}	
	
	
	public ANS_HAVE_ITEM( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		// Six item slots are always read as code then count pairs.
		ItemInfo = new HAVE_ITEM_INFO[6];
		
		GetData( ref AnsCode );
		
		for( int i = 0; i < 6; ++i )
		{
			ItemInfo[i] = new HAVE_ITEM_INFO();
			GetData( ref ItemInfo[i].Code );
			GetData( ref ItemInfo[i].Count );
		}
		
		Release_ANS();
	}
}
