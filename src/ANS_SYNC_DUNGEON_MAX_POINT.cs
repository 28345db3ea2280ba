/*
 * Reads the single result byte of a dungeon max point sync: 0 success, 1 failure.
 */
using UnityEngine;

public class ANS_SYNC_DUNGEON_MAX_POINT : PACKET
{
	public byte	AnsCode;
	
	public enum eAnsCode
	{
		SYNC_DUNGEON_MAX_POINT_SUCCESS	= 0,
		SYNC_DUNGEON_MAX_POINT_FAIL		= 1,
	}
	
	public ANS_SYNC_DUNGEON_MAX_POINT( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		
		Release_ANS();
	}
}
