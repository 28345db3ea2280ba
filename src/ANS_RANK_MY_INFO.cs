/*
 * Reads rank info: a result code, a rank type, a win count and a meter value, then five int ranks
 * into a newly allocated array.
 */
using UnityEngine;

public class ANS_RANK_MY_INFO : PACKET 
{
	public byte Anscode; // 0 성공, 1 실패
	public byte RankType; // 0 = abs , 1 = rel
	public int	WinCnt; // 승리횟수
	public int  Meter; //  미터
	public int[] nRank;
	
	public enum eAnsCode
	{
		ANS_MY_LOCAL_RANK_INFO_SUCCESS	= 0,
		ANS_MY_LOCAL_RANK_INFO_FAIL		= 1,
	}
	

	public ANS_RANK_MY_INFO( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref Anscode );
		GetData( ref RankType );
		GetData( ref WinCnt );
		GetData( ref Meter );

		nRank = new int[5];
		// Exactly five ranks are read, filling nRank[0] to nRank[4] in order.
		for(int i=0; i<5;i++)
			GetData( ref nRank[i]);

		Release_ANS();
	}
}
