/// <summary>
/// Request carrying one Page byte, so the page value it can send ranges from 0 to 255.
/// </summary>
public class REQ_EMBLEM_INFO : PACKET {
	
	public byte	Page;

	public REQ_EMBLEM_INFO( ) {
		ptcl = (ushort)P.ptcl.REQ_EMBLEM_INFO;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		// set data
		SetData( ref Page );
		
		Release_REQ( ref pNetMgr );
	}
}
