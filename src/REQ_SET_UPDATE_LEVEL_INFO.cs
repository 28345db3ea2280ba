/// <summary>
/// Request whose only field is the uint AddExp. It is written between Initialize_REQ and
/// Release_REQ.
/// </summary>
public class REQ_SET_UPDATE_LEVEL_INFO : PACKET {
	public uint		AddExp;

	public REQ_SET_UPDATE_LEVEL_INFO( ) {
		ptcl = (ushort)P.ptcl.REQ_SET_UPDATE_LEVEL_INFO;
	}
	
	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		// set data
		SetData( ref AddExp );	
		Release_REQ( ref pNetMgr );
	}
}
