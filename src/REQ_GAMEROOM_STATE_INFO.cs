/// <summary>
/// Request with no body. The constructor sets the protocol id, and SendData writes nothing more.
/// </summary>
public class REQ_GAMEROOM_STATE_INFO : PACKET {
	
	public REQ_GAMEROOM_STATE_INFO( ) {
		ptcl = (ushort)P.ptcl.REQ_GAMEROOM_STATE_INFO;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		Release_REQ( ref pNetMgr );
	}
}
