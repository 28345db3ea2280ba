/// <summary>
/// Carries a friend invite in both directions: the parameterless constructor sets the protocol id
/// for sending, and the other constructor decodes a received invite. Both paths use the same field
/// order: host name as a 32-length string, host number, invitee name as a 32-length string, invitee
/// number, room id, then channel id. Changing the order on one side means changing it on the other.
/// </summary>
public class EVENT_INVITE_FRIEND : PACKET {
	// RCV
	public string HostName;
	public long HostUserNumber;
	public string InviteName;
	public long InviteUserNumber;
	public uint GameRoomID;

	public uint ChannelID;			// 채널아이디 추가 2012/02/16
	
	public EVENT_INVITE_FRIEND( ) {
		ptcl = (ushort)P.ptcl.EVENT_INVITE_FRIEND;
	}
	
	public EVENT_INVITE_FRIEND( ref PACKET data ) {
		Initialize_ANS( ref data );

		// get data
		GetData( ref HostName, 32 );
		GetData( ref HostUserNumber );
		GetData( ref InviteName, 32 );
		GetData( ref InviteUserNumber );
		GetData( ref GameRoomID );
		
		GetData( ref ChannelID );
		
		Release_ANS();
	}

	// send send
	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();
			
		// set data
		SetData( ref HostName, 32 );
		SetData( ref HostUserNumber );
		SetData( ref InviteName, 32 );
		SetData( ref InviteUserNumber );
		SetData( ref GameRoomID);
		
		SetData( ref ChannelID );
		
		Release_REQ( ref pNetMgr );
	}
}
