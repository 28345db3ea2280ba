/*
 * Reads a room id and a result code; unlike most replies, the room id comes first.
 */
using UnityEngine;

public class ANS_INSERT_GAMEROOM : PACKET 
{
	public ushort RoomID;
	public byte AnsCode	;
		
	public enum eAnsCode
	{
		ERROR_INSERT_GAMEROOM			= 0,
		CHANNEL_ERROR					= 1,
		/// <summary>
		/// Success is 2 in this reply, not 0.
		/// </summary>
		SUCCESS_INSERT_GAMEROOM			= 2,
		FAIL_INSERT_GAMEROOM			= 3,
		FAIL_CREATE_ROOM				= 4,
		CREATE_ROOM						= 5,
		ALREADY_INSERT_GAMEROOM			= 6,
	}
	

	
	public ANS_INSERT_GAMEROOM( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref RoomID );
		GetData( ref AnsCode );
		
		Release_ANS();
	}
}
