/*
 * Reads one result byte for re-entering a game room: 0 success, 1 failure.
 */
using UnityEngine;

public class ANS_REENTRY_GAMEROOM : PACKET
{

	public byte	AnsCode;
	
	
	public enum eAnsCode
	{
		REENTRY_GAMEROOM_SUCESS	= 0,
		REENTRY_GAMEROOM_FAIL	= 1,
	}
	
	
	
	public ANS_REENTRY_GAMEROOM( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		
		Release_ANS();
	}
}
