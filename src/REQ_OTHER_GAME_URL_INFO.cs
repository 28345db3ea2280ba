/// <summary>
/// Request with no fields. SendData writes nothing after the protocol id set at construction.
/// </summary>
public class REQ_OTHER_GAME_URL_INFO : PACKET {
	
	public REQ_OTHER_GAME_URL_INFO( ) {
		ptcl = (ushort)P.ptcl.REQ_OTHER_GAME_URL_INFO;
	}
	
	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();
		
		Release_REQ( ref pNetMgr );
	}
}
