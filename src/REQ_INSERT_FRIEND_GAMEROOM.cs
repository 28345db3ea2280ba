/// <summary>
/// Request whose body is the uint RomeID. It goes out as zero unless it is set before SendData.
/// </summary>
public class REQ_INSERT_FRIEND_GAMEROOM : PACKET {
	public uint	RomeID;

	public REQ_INSERT_FRIEND_GAMEROOM( ) {
		ptcl = (ushort)P.ptcl.REQ_INSERT_FRIEND_GAMEROOM;
   
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();
			
		// set data
		SetData( ref RomeID );

		Release_REQ( ref pNetMgr );
	}
}
