/*
 * Handles a keep-alive reply that carries no fields: it only initializes and releases the packet.
 */
using UnityEngine;

public class ANS_CHECK_KEEP_ALIVE : PACKET
{
	public ANS_CHECK_KEEP_ALIVE( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		Release_ANS();
	}	
}
