/// <summary>
/// Request whose body is one byte, DartBuyCount, so a single send can ask for at most 255.
/// </summary>
public class REQ_BUY_DART : PACKET {
	
	public byte DartBuyCount;

	public REQ_BUY_DART( ) {
		ptcl = (ushort)P.ptcl.REQ_BUY_DART;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		// set data
		SetData( ref DartBuyCount );
		
		Release_REQ( ref pNetMgr );
	}
}
