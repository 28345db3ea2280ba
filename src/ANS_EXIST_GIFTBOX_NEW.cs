/*
 * Reads one byte telling whether a new gift box exists: 0 yes, 1 no, 2 failure.
 */
using UnityEngine;

public class ANS_EXIST_GIFTBOX_NEW : PACKET
{
	public byte AnsCode;
	
	public enum eAnsCode
	{
		EXIST_GIFTBOX_NEW 		= 0,
		NOT_EXIST_GIFTBOX_NEW  	= 1,
		FAIL_EXIST_GIFTBOX_NEW	= 2,	//FAIL
	}
	
	public ANS_EXIST_GIFTBOX_NEW( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		
		Release_ANS();
	}
}
