/// <summary>
/// Request with an empty body. The constructor sets the protocol id, and SendData adds no fields.
/// </summary>
public class REQ_GAMEROOMUSER_LIST : PACKET {
    public REQ_GAMEROOMUSER_LIST( ) {
		ptcl = (ushort)P.ptcl.REQ_GAMEROOMUSER_LIST;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		Release_REQ( ref pNetMgr );
	}
}
