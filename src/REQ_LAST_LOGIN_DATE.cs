/// <summary>
/// Request with no fields. The constructor sets the protocol id, and SendData writes nothing more.
/// </summary>
public class REQ_LAST_LOGIN_DATE : PACKET {

	public REQ_LAST_LOGIN_DATE() 
	{
		ptcl = (ushort)P.ptcl.REQ_LAST_LOGIN_DATE;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		Release_REQ( ref pNetMgr );
	}
}
