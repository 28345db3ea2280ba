/// <summary>
/// Request carrying the uint Map_Difficulty as its only field, written by SendData.
/// </summary>
public class REQ_MAKE_FRIEND_ROOM : PACKET {
	public uint	Map_Difficulty;

	public REQ_MAKE_FRIEND_ROOM( ) {
		ptcl = (ushort)P.ptcl.REQ_MAKE_FRIEND_ROOM;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		// set data
		SetData( ref Map_Difficulty );

		Release_REQ( ref pNetMgr );
	}
}
