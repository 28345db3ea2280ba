/// <summary>
/// Request carrying a single StageIndex byte. Set it before SendData, which writes it as the whole
/// body.
/// </summary>
public class REQ_ADVENTURE_MAP_INFO : PACKET {
	
	public byte		StageIndex;

	public REQ_ADVENTURE_MAP_INFO( ) {
		ptcl = (ushort)P.ptcl.REQ_ADVENTURE_MAP_INFO;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		// set data
		SetData( ref StageIndex );

		Release_REQ( ref pNetMgr );
	}
}
