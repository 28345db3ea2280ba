/// <summary>
/// One player's record in EVENT_GAME_END, in wire order. A struct, because the array is filled
/// without new.
/// </summary>
public struct ENDING_USER_INFO {
	public uint	Uid;
	public uint	WinBounsCoin;
	public uint	Winning_Streak_BounsCoin;
	public uint	Winning_Streak_Count;
	public byte	IsBattingCoinUpgrade;
	public byte	IsWin;
	public uint	TotalExp;
	public uint	GainExp;
	public uint	RemainBlockCount;
}

/// <summary>
/// Game end event, carrying exactly two player records followed by a count byte.
/// </summary>
public class EVENT_GAME_END : PACKET {

	public ENDING_USER_INFO[]	UserInfo;
	public byte	Count;

	public EVENT_GAME_END( ref PACKET data ) {
		Initialize_ANS( ref data );

		// get data
		UserInfo = new ENDING_USER_INFO[2];
		
		for(int i=0; i<2; ++i)
		{
			// For each player the field order is fixed: uid, coin bonuses, streak, flags,
			// experience and remaining blocks.
			GetData( ref UserInfo[i].Uid );
			GetData( ref UserInfo[i].WinBounsCoin );
			GetData( ref UserInfo[i].Winning_Streak_BounsCoin );
			GetData( ref UserInfo[i].Winning_Streak_Count );
			GetData( ref UserInfo[i].IsBattingCoinUpgrade );
			GetData( ref UserInfo[i].IsWin );
			GetData( ref UserInfo[i].TotalExp );
			GetData( ref UserInfo[i].GainExp );
			GetData( ref UserInfo[i].RemainBlockCount );
		}
		// Count comes after both records, not before them.
		GetData( ref Count );

		Release_ANS();
	}


}
