/// <summary>
/// Request whose body is a single UpdateType byte, which defaults to zero if it is never set.
/// </summary>
public class REQ_UPDATE_RECOMMAND : PACKET {

	public byte		UpdateType;

	public REQ_UPDATE_RECOMMAND( ) {
		ptcl = (ushort)P.ptcl.REQ_UPDATE_RECOMMAND;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		// set data
		SetData( ref UpdateType );
		
		Release_REQ( ref pNetMgr );
	}
}
