/// <summary>
/// Request with no fields. SendData calls Initialize_REQ and then Release_REQ with nothing in
/// between.
/// </summary>
public class REQ_R : PACKET {
	
	public REQ_R( ) {
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();
		
		Release_REQ( ref pNetMgr );
	}
}
