/*
 * Reads a single uint, the block set code, with no result code before it.
 */
using UnityEngine;

public class ANS_MY_BLOCKSET : PACKET
{
	public uint BlockSetCode;
	
	
	public ANS_MY_BLOCKSET( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref BlockSetCode );
		
		Release_ANS();
	}
}
