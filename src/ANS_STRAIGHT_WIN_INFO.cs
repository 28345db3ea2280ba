/*
 * Reads a result code, then the max straight-win count before the current one; swapping the two
 * reads would swap the values.
 */
using UnityEngine;

public class ANS_STRAIGHT_WIN_INFO : PACKET
{
	public byte  AnsCode;
	public uint Max_Straight_Win;
	public uint Current_Straight_Win;
	
	public enum eAnsCode
	{
		MAX_STRAIGHT_WIN_SUCCESS					= 0,
		MAX_STRAIGHT_WIN_FAIL						= 1,
	}
	
	
	public ANS_STRAIGHT_WIN_INFO( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		GetData( ref Max_Straight_Win );
		GetData( ref Current_Straight_Win );
		
		Release_ANS();
	}
	
}
