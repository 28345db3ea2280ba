/// <summary>
/// The level record of EVENT_GAME_END_LEVEL, in wire order. A struct, because the field holding it
/// is filled without new.
/// </summary>
public struct ENDING_LEVEL_INFO {
	public uint	Uid;
	public uint	Level;
	public byte	LevelType;
	public uint	Relative_class_rank;
}

/// <summary>
/// Level result at game end, carrying the answer code followed by one level record.
/// </summary>
public class EVENT_GAME_END_LEVEL : PACKET {

	public enum eAnsCode
	{
		SUCCESS		 = 0x00,
		FAIL			= 0x01
	};

	public byte AnsCode;
	public ENDING_LEVEL_INFO	UserLevelInfo;

	public EVENT_GAME_END_LEVEL( ref PACKET data ) {
		Initialize_ANS( ref data );

		// get data
		GetData( ref AnsCode );
		GetData( ref UserLevelInfo.Uid );
		GetData( ref UserLevelInfo.Level );
		GetData( ref UserLevelInfo.LevelType );
		GetData( ref UserLevelInfo.Relative_class_rank );

		Release_ANS();
	}
}
