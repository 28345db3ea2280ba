/// <summary>
/// Request whose body is the single byte btGuideIdex. It is written after the protocol id set at
/// construction.
/// </summary>
public class REQ_GIVE_GUIDE_ITEM : PACKET {

	public byte	btGuideIdex;

	public REQ_GIVE_GUIDE_ITEM( ) {
		ptcl = (ushort)P.ptcl.REQ_GIVE_GUIDE_ITEM;
	}
	
	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();
		
		// set data
		SetData( ref btGuideIdex );
		
		Release_REQ( ref pNetMgr );
	}
}
