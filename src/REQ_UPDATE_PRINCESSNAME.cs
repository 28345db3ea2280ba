/// <summary>
/// Request whose body is PrincessName, written as a string with a length argument of 32.
/// </summary>
public class REQ_UPDATE_PRINCESSNAME : PACKET {

	public string		PrincessName;
	public REQ_UPDATE_PRINCESSNAME( ) {
		ptcl = (ushort)P.ptcl.REQ_UPDATE_PRINCESSNAME;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		// set data
		SetData( ref PrincessName, 32 );

		Release_REQ( ref pNetMgr );
	}
}
