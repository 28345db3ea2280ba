/// <summary>
/// Request with no fields. SendData writes nothing after the protocol id set at construction.
/// </summary>
public class REQ_EXIST_GIFTBOX_NEW : PACKET {

	public REQ_EXIST_GIFTBOX_NEW( ) {
		ptcl = (ushort)P.ptcl.REQ_EXIST_GIFTBOX_NEW;
	}
	
	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();
		
		Release_REQ( ref pNetMgr );
	}
}
