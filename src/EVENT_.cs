/// <summary>
/// Packet with no fields. The receiving constructor reads nothing, and SendData writes nothing
/// between Initialize_REQ and Release_REQ.
/// </summary>
public class EVENT_ : PACKET {

	public EVENT_( ) {
	}
	
	public EVENT_( ref PACKET data ) {
		Initialize_ANS( ref data );
		
		Release_ANS();
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();
		
		Release_REQ( ref pNetMgr );
	}
	
}
