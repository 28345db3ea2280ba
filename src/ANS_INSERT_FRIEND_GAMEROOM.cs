/*
 * Reads the reply to joining a friend's game room: a result code, then the map difficulty as a
 * uint.
 */
using UnityEngine;

public class ANS_INSERT_FRIEND_GAMEROOM : PACKET
{
	public byte AnsCode;
	public uint Map_Difficulty;
	
	public enum eAnsCode
	{
		INSERT_FRIEND_GAMEROOM_SUCCESS			= 0,	// 게임룸 진입성공
		INSERT_FRIEND_GAMEROOM_FAIL				= 1,	// 게임룸 진입실패
	}
	

	public ANS_INSERT_FRIEND_GAMEROOM( ref PACKET data  )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		GetData( ref Map_Difficulty );
		
		Release_ANS();
	}
}
