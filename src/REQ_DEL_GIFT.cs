/// <summary>
/// Request whose body is the uint Gift_Uid. The field defaults to zero if it is never set.
/// </summary>
public class REQ_DEL_GIFT : PACKET {
	public uint		Gift_Uid;

	public REQ_DEL_GIFT( ) {
		ptcl = (ushort)P.ptcl.REQ_DEL_GIFT;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		// set data
		SetData( ref Gift_Uid );

		Release_REQ( ref pNetMgr );
	}
}
