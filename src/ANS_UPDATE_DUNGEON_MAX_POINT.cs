/// <summary>
/// Decodes the server's answer to a dungeon max point update. The constructor reads a result byte,
/// whose values eAnsCode lists, and then an update type byte, whose values eUpdateType lists, in
/// that order.
/// </summary>
public class ANS_UPDATE_DUNGEON_MAX_POINT : PACKET {
	
	public enum eAnsCode
	{
		UPDATE_DUNGEON_MAX_POINT_SUCCESS	= 0x00,
		UPDATE_DUNGEON_MAX_POINT_NOT_UPDATE	= 0x01,
		UPDATE_DUNGEON_MAX_POINT_OVER_UPDATE	= 0x02,
		UPDATE_DUNGEON_MAX_POINT_FAIL			= 0x03
	};
	public enum eUpdateType
	{
		OFFLINE_UPDATE_DUNGEON_MAX_POINT		= 0x00,
		ONLINE_UPDATE_DUNGEON_MAX_POINT		= 0x01
	}; 

	public byte AnsCode;
	public byte UpdateType;

	public ANS_UPDATE_DUNGEON_MAX_POINT( ref PACKET data ) {
		Initialize_ANS( ref data );

		GetData( ref AnsCode );
		GetData( ref UpdateType );
		
		Release_ANS();
	}
}
