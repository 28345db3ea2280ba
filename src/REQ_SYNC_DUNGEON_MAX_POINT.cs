/// <summary>
/// Request with an empty body. The constructor sets the protocol id, and nothing else is written.
/// </summary>
public class REQ_SYNC_DUNGEON_MAX_POINT : PACKET {

	public REQ_SYNC_DUNGEON_MAX_POINT( ) {
		ptcl = (ushort)P.ptcl.REQ_SYNC_DUNGEON_MAX_POINT;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		Release_REQ( ref pNetMgr );
	}

}
