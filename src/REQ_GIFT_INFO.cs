/// <summary>
/// Request carrying a uint Page, which SendData writes as the only field.
/// </summary>
public class REQ_GIFT_INFO : PACKET {
	
	public uint	Page;

	public REQ_GIFT_INFO( ) {
		ptcl = (ushort)P.ptcl.REQ_GIFT_INFO;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		// set data
		SetData( ref Page );
		
		Release_REQ( ref pNetMgr );
	}
}
