/// <summary>
/// Request with an empty body. The constructor sets the protocol id, and SendData adds nothing.
/// </summary>
public class REQ_MY_INFO : PACKET {
    public REQ_MY_INFO( ) {
		ptcl = (ushort)P.ptcl.REQ_MY_INFO;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		Release_REQ( ref pNetMgr );
	}
}
