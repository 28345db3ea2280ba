/// <summary>
/// Request with an empty body. SendData writes no fields.
/// </summary>
public class REQ_LEAVE_GAMEROOM : PACKET {
    public REQ_LEAVE_GAMEROOM( ) {
		ptcl = (ushort)P.ptcl.REQ_LEAVE_GAMEROOM;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		Release_REQ( ref pNetMgr );
	}
}
