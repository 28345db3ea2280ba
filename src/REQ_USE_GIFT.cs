/// <summary>
/// Request that writes two uints in a fixed order: Gift_Uid, then Gift_Code.
/// </summary>
public class REQ_USE_GIFT : PACKET {
	public uint		Gift_Uid;
	public uint		Gift_Code;

	public REQ_USE_GIFT( ) {
		ptcl = (ushort)P.ptcl.REQ_USE_GIFT;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		// set data
		SetData( ref Gift_Uid );
		SetData( ref Gift_Code );
		
		Release_REQ( ref pNetMgr );
	}
}
