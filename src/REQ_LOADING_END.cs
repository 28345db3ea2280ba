/// <summary>
/// Request whose body is two uints written in a fixed order: GameTime, then MaxBlockCount. Both are
/// zero unless set.
/// </summary>
public class REQ_LOADING_END : PACKET {
	public uint		GameTime;
	public uint		MaxBlockCount;		// 스테이지 최대 블럭아지

	public REQ_LOADING_END( ) {
		ptcl = (ushort)P.ptcl.REQ_LOADING_END;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		// set data
		SetData( ref GameTime );
		SetData( ref MaxBlockCount );
		
		Release_REQ( ref pNetMgr );
	}
}
