/// <summary>
/// Request carrying one int, LocalInfo, as its whole body.
/// </summary>
public class REQ_SET_LOCAL_UPDATE : PACKET {

	public int LocalInfo;

	public REQ_SET_LOCAL_UPDATE( ) {
		ptcl = (ushort)P.ptcl.REQ_SET_LOCAL_UPDATE;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		// set data
		SetData( ref LocalInfo );

		Release_REQ( ref pNetMgr );
	}
}
