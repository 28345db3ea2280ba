/// <summary>
/// Request with an empty body. The constructor sets the protocol id, and no fields follow.
/// </summary>
public class REQ_JUNGLE_COIN_INFO : PACKET {

	public REQ_JUNGLE_COIN_INFO( ) {
		ptcl = (ushort)P.ptcl.REQ_JUNGLE_COIN_INFO;
	}
	
	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();
		
		Release_REQ( ref pNetMgr );
	}
}
