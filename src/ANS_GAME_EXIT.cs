/*
 * Reads an empty game exit reply: initialization and release only.
 */
using UnityEngine;

public class ANS_GAME_EXIT : PACKET
{
	public ANS_GAME_EXIT( ref PACKET data )
	{
		Initialize_ANS(ref data);
		Release_ANS();
	}
}
