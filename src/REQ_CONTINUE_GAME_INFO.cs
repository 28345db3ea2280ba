/// <summary>
/// Request whose body is one uint, UseCash. Set it before calling SendData, or zero is sent.
/// </summary>
public class REQ_CONTINUE_GAME_INFO : PACKET {
	
	public uint UseCash;

	public REQ_CONTINUE_GAME_INFO( ) {
		ptcl = (ushort)P.ptcl.REQ_CONTINUE_GAME_INFO;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		// set data
	    SetData( ref UseCash );        

		Release_REQ( ref pNetMgr );
	}
}
