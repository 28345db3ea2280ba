/// <summary>
/// Request with no fields. SendData writes nothing after the protocol id set in the constructor.
/// </summary>
public class REQ_STRAIGHT_WIN_INFO : PACKET {
	
	public REQ_STRAIGHT_WIN_INFO( ) {
		ptcl = (ushort)P.ptcl.REQ_STRAIGHT_WIN_INFO;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();
		
		Release_REQ( ref pNetMgr );
	}
}
