/// <summary>
/// Request with no fields. SendData writes nothing between Initialize_REQ and Release_REQ.
/// </summary>
public class REQ_GAME_EXIT : PACKET {

	public REQ_GAME_EXIT( ) {
		ptcl = (ushort)P.ptcl.REQ_GAME_EXIT;
	}
	
	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();
				
		Release_REQ( ref pNetMgr );
	}
}
