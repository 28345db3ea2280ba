/*
 * Reads one result byte for an emblem update; CODE lists success as 0 and three kinds of failure.
 */
using UnityEngine;

public class ANS_SET_EMBLEM_INFO : PACKET 
{
	public enum CODE
	{
		EMBLEM_UPDATE_SUCCESS			= 0,
		EMBLEM_UPDATE_COUNT_ERROR 		= 1,
		EMBLEM_UPDATE_FAIL				= 2,
		EMBLEM_UPDATE_INDEX_ERROR		= 3,
	}
	
	public byte AnsCode;
	
	
	
	public ANS_SET_EMBLEM_INFO( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		
		Release_ANS();
	}
}
