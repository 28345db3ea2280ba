/*
 * Reads both players' remaining block counts and then the room's game state byte, in that order.
 */
using UnityEngine;

/// <summary>
/// One user's remaining block count, in wire order.
/// </summary>
public struct GAMEROOM_USER_REMAIN_STATE
{
	public uint Uid;
	public uint RemainCount;
}

public class ANS_GAMEROOM_STATE_INFO : PACKET
{
	public enum eState
	{
		ING_STATE = 0,
		END_STATE,
	}
	
	public byte GameState;
	
	public GAMEROOM_USER_REMAIN_STATE[] UserState = new GAMEROOM_USER_REMAIN_STATE[2];
	
	public ANS_GAMEROOM_STATE_INFO( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		for( int i = 0; i < 2; ++i )
		{
			// UserState holds structs, so GetData writes straight into each array element; both
			// user entries come before GameState on the wire.
			GetData( ref UserState[i].Uid );
			GetData( ref UserState[i].RemainCount );
		}

		GetData( ref GameState );
		
		Release_ANS();
	}
}
