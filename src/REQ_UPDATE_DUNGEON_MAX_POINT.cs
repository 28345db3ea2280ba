/// <summary>
/// Sends a dungeon max point as a uint DungeonMaxPoint, then an UpdateType byte. UpdateType uses
/// the same offline and online values that ANS_UPDATE_DUNGEON_MAX_POINT lists in its own
/// eUpdateType.
/// </summary>
public class REQ_UPDATE_DUNGEON_MAX_POINT : PACKET {
	
	public enum eUpdateType
	{
		OFFLINE_UPDATE_DUNGEON_MAX_POINT		= 0x00,
		ONLINE_UPDATE_DUNGEON_MAX_POINT		= 0x01
	}; 

	public uint		DungeonMaxPoint;
	public byte		UpdateType;
	public REQ_UPDATE_DUNGEON_MAX_POINT( ) {
		ptcl = (ushort)P.ptcl.REQ_UPDATE_DUNGEON_MAX_POINT;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		// set data
		SetData( ref DungeonMaxPoint );
		SetData( ref UpdateType );

		Release_REQ( ref pNetMgr );
	}

}
