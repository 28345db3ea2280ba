/// <summary>
/// Request with an empty body. The constructor sets the protocol id, and SendData writes no fields.
/// </summary>
public class REQ_CHECK_KEEP_ALIVE : PACKET {

	public REQ_CHECK_KEEP_ALIVE() 
	{
		ptcl = (ushort)P.ptcl.REQ_CHECK_KEEP_ALIVE;
	}
		
	// send send
	public void SendData( ref NetServer pNetMgr ) 
	{
		Initialize_REQ();
		
		Release_REQ( ref pNetMgr );
	}
}
