/*
 * Reads the single result byte of an adventure map update, which keeps index and ranking errors
 * apart from plain failure.
 */
using UnityEngine;

public class ANS_SET_ADVENTURE_MAP_INFO : PACKET
{
	public byte AnsCode;
	
	public enum eAnsCode
	{
		SUCCESS				= 0,
		INDEX_ERROR			= 1,
		RANKING_ERROR		= 2,
		FAIL				= 3,
	}	
	
	
	public ANS_SET_ADVENTURE_MAP_INFO( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		
		Release_ANS();
	}
}
