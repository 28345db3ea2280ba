/*
 * Reads a result code followed by one signed int, Dg_Win_lose, for the dungeon max point query.
 */
using UnityEngine;

public class ANS_DUNGEON_MAX_POINT_INFO : PACKET
{
	public byte AnsCode;
	public int Dg_Win_lose;
	
	public enum eAnsCode
	{
		DUNGEON_MAX_POINT_INFO_SUCCESS	= 0,
		DUNGEON_MAX_POINT_INFO_FAIL		= 1,
	}
	
	
	
	public ANS_DUNGEON_MAX_POINT_INFO( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		GetData( ref Dg_Win_lose );

		Release_ANS();
	}
}
