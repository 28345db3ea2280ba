/// <summary>
/// Cheat command request. It carries a type byte, whose values CheatType lists, followed by three
/// int arguments written in order. Every send writes all three ints, and any that are unset go out
/// as zero.
/// </summary>
public class REQ_GM_CHEAT_COMMAND : PACKET {
	
	public enum CheatType
	{
		GM_CHEAT_NONE		= 0x00,
		GM_CHEAT_COIN		= 0x01,
		GM_CHEAT_CASH		= 0x02,
		GM_CHEAT_EMBLEM		= 0x03,
		GM_CHEAT_JOYPOT		= 0x04,
		GM_CHEAT_EXP		= 0x05,
		GM_CHEAT_LEVEL		= 0x06,
		MAX_GM_CHEAT		= 0x07
	};

	public	byte	btCheatType;
	public	int		data_1;
	public	int		data_2;
	public	int		data_3;

	public REQ_GM_CHEAT_COMMAND( ) {
		ptcl = (ushort)P.ptcl.REQ_GM_CHEAT_COMMAND;
	}
	
	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();
		
		// set data
		SetData( ref btCheatType );
		SetData( ref data_1 );
		SetData( ref data_2 );
		SetData( ref data_3 );
		
		Release_REQ( ref pNetMgr );
	}


}
