/// <summary>
/// Request with an empty body. Only the protocol id set in the constructor distinguishes it.
/// </summary>
public class REQ_DART_THROW_INFO : PACKET {
	
	public REQ_DART_THROW_INFO( ) {
		ptcl = (ushort)P.ptcl.REQ_DART_THROW_INFO;
	}
	
	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();
		
		Release_REQ( ref pNetMgr );
	}
}
