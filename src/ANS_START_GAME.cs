/*
 * Reads a start-game reply: a result code, a map code, a start type, a uid and a room type, in
 * that order.
 */
using UnityEngine;

public class ANS_START_GAME : PACKET 
{
	public byte AnsCode;
	public uint MapCode;
	public byte Start_Type;
	public uint Uid;
	public byte Room_Type;
	
	public enum eAnsCode
	{
		ERROR_POSITION,
		ERROR_GAME_ROOM,
		ERROR_STATE,
		ERROR_READY_STATE,		
		ERROR_START_COUNT,
		ERROR_FIGHTING_MONEY_ERROR,
		ERROR_PLAYCOUNT_OVER,
		ERROR_START_TIME,	
		ERROR_CANCLE_STATE,
		/// <summary>
		/// Implicit numbering puts SUCCESS at 9, after nine error codes, with 10 to 13 for the
		/// already-requested and waiting states.
		/// </summary>
		SUCCESS,
		Already_START_REQ_GAMEROOM,
		Already_READY_REQ_GAMEROOM,
		Wait_Another_Player,
		NONE_REQ_GAMEROOM,
	}
	
	public enum eStartType
	{
		START_TYPE = 0,
		CANCLE_TYPE,
	}
	
	public enum eRoomType
	{
		ROOM_START = 0,
		NONE_ROOM_START,
	}
	

	
	public ANS_START_GAME( ref PACKET data )
	{
		Initialize_ANS( ref data );
		GetData( ref AnsCode );
		GetData( ref MapCode );
		GetData( ref Start_Type );
		GetData( ref Uid );
		GetData( ref Room_Type );
		Release_ANS();
	}
}
