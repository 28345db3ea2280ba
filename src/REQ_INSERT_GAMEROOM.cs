/// <summary>
/// Request carrying the uint Map_Difficulty as its only field. It defaults to zero if left unset.
/// </summary>
public class REQ_INSERT_GAMEROOM : PACKET {
	public uint	Map_Difficulty;

	public REQ_INSERT_GAMEROOM( ) {
		ptcl = (ushort)P.ptcl.REQ_INSERT_GAMEROOM;
   
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		// set data
		SetData( ref Map_Difficulty );

		Release_REQ( ref pNetMgr );
	}
}
