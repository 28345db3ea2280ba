/*
 * Reads a result code and then a jungle cash amount as a uint.
 */
using UnityEngine;

public class ANS_JUNGLE_CASH_INFO : PACKET
{
	public byte AnsCode;
	public uint Cash;
	
	public enum eAnsCode
	{
		Success = 0,
		Fail	= 1,
	}
	
	
	public ANS_JUNGLE_CASH_INFO( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		GetData( ref Cash );
		
		Release_ANS();
	}
}
