/// <summary>
/// Request with an empty body. The constructor sets the protocol id, and SendData writes no fields.
/// </summary>
public class REQ_REENTRY_GAMEROOM : PACKET {

	public REQ_REENTRY_GAMEROOM( ) {
		ptcl = (ushort)P.ptcl.REQ_REENTRY_GAMEROOM;
	}
	
	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();
		
		Release_REQ( ref pNetMgr );
	}
}
