/// <summary>
/// Request with an empty body. The constructor sets the protocol id, and SendData writes no fields.
/// </summary>
public class REQ_HAVE_ITEM : PACKET {

	public REQ_HAVE_ITEM( ) {
		ptcl = (ushort)P.ptcl.REQ_HAVE_ITEM;
	}
	
	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();
		
		Release_REQ( ref pNetMgr );
	}
}
