/*
 * Reads a count and then always 30 stFriendRankInfo entries of key, meter and win, whatever nCount
 * holds.
 */
using UnityEngine;



public class ANS_RANK_USER_LIST : PACKET 
{	
	public int nCount;	
	public stFriendRankInfo[] UserList;
	
	public ANS_RANK_USER_LIST( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		nCount = 0;
		GetData( ref nCount );
		UserList = new stFriendRankInfo[30];
	
		for(int i=0; i<30;i++)
		{
			UserList[i] = new stFriendRankInfo();

			GetData( ref UserList[i].uKey );
			GetData( ref UserList[i].nMeter );
			GetData( ref UserList[i].nWin );
		}

		Release_ANS();
	}
}
