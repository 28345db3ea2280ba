/*
 * Reads a result code, an 8 by 10 map grid and a uid.
 */
using UnityEngine;

public class ANS_GAME_INFO : PACKET 
{
	public byte  AnsCode	;
	public byte[,] MapData = new byte[8,10];
	public uint Uid;
	
	public enum eAnsCode
	{
		SUCCESS	,
		FAIL	,
	}
	
	

	public ANS_GAME_INFO( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );

		// Reads row by row with y in the outer loop, so the eleventh grid value lands in
		// MapData[1,0].
		for( byte yIdx = 0; yIdx < 8; ++yIdx )
		{
			for( byte xIdx = 0; xIdx < 10; ++xIdx )
				GetData( ref MapData[yIdx,xIdx] );
		}
		
		GetData( ref Uid );
		
		Release_ANS();
	}
	

}
