/*
 * Reads a ranking list: a header with type, my value, my rank, rank type, a top flag and a top
 * count, then a fixed block of 100 entries, each a member number, a rank and a score. The loop
 * always reads all 100 entries, whatever btTopCount holds.
 */
using UnityEngine;

public class stUserRankInfo
{
    public long		MemberNo;
	public int 		rank;
	public int 		Score;
	
	public stUserRankInfo()
	{
		// Starts at -1; in ANS_RANK_MY_LIST each entry is overwritten by GetData right after it is
		// constructed.
		MemberNo	= -1;
		rank 		= 0;
		Score		= 0;
	}

}	
	
[System.Serializable] 
public class stFriendRankInfo
{
	public long uKey;
	public int nMeter;
	public int nWin;
	
	public stFriendRankInfo()
	{
		uKey = -1;
		nMeter = 0;
		nWin = 0;
	}
}
public class ANS_RANK_MY_LIST : PACKET 
{
	public byte eType;				//전체 = 0, 친구 = 1, 내 랭킹 = 2
	public int	nMyValue;			// 내 점수
	public int	nMyRank;			// 내 랭킹
	public byte eRankType;			// 절대 , 상대
	public byte bIamTop;
	public byte btTopCount;			// 최대 갯구
	public stUserRankInfo[] Top_List_Data;

	public ANS_RANK_MY_LIST( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref eType );
		GetData( ref nMyValue );
		GetData( ref nMyRank );
		GetData( ref eRankType );
		GetData( ref bIamTop );
		GetData( ref btTopCount );

		Top_List_Data = new stUserRankInfo[ 100 ];
	
		for(int i=0; i<100;i++)
		{
			Top_List_Data[i] = new stUserRankInfo();

			GetData( ref Top_List_Data[i].MemberNo );
			GetData( ref Top_List_Data[i].rank );
			GetData( ref Top_List_Data[i].Score );
		}

		Release_ANS();
	}

	public enum eAnsCode
	{		
		RANK_LIST_INFO_SUCCESS	= 0,
		RANK_LIST_INFO_ERROR_NHN_RANKING_SERVER = 1,
		RANK_LIST_INFO_FAIL		= 2,
	}
}
