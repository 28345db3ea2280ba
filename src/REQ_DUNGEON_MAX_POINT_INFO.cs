/// <summary>
/// Request with an empty body. The constructor sets the protocol id, and nothing else is written.
/// </summary>
public class REQ_DUNGEON_MAX_POINT_INFO : PACKET {
	public REQ_DUNGEON_MAX_POINT_INFO( ) {
		ptcl = (ushort)P.ptcl.REQ_DUNGEON_MAX_POINT_INFO;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		Release_REQ( ref pNetMgr );
	}

}
