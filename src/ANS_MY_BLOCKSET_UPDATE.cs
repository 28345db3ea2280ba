/*
 * Reads one result byte for a block set update: 0 for success, 1 for a coin shortage.
 */
using UnityEngine;

public class ANS_MY_BLOCKSET_UPDATE : PACKET
{
	byte			AnsCode;
	
	private enum eAnsCode
	{
		BLOCKSET_UPDATE_SUCCESS		= 0,
		BLOCKSET_POPOCOIN_LACK		= 1,
	}
	
	
	public ANS_MY_BLOCKSET_UPDATE( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		
		Release_ANS();
	}
}
