/// <summary>
/// Request with no fields. SendData writes nothing between Initialize_REQ and Release_REQ.
/// </summary>
public class REQ_LEVEL_INFO : PACKET {

	public REQ_LEVEL_INFO( ) {
		ptcl = (ushort)P.ptcl.REQ_LEVEL_INFO;
	}
	
	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();
				
		Release_REQ( ref pNetMgr );
	}
}
