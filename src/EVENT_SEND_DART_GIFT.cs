/// <summary>
/// Dart gift event used in both directions. Its body is a nickname as a 32-length string, a long
/// member number and a uint gift code. Decoding and SendData use the same order, so the two must
/// change together.
/// </summary>
public class EVENT_SEND_DART_GIFT : PACKET {
	// RCV
	public string GiftNickName;
	public long GiftMemberNo;
	public uint GiftCode;

	public EVENT_SEND_DART_GIFT( ) {
		ptcl = (ushort)P.ptcl.EVENT_SEND_DART_GIFT;
	}
	
	public EVENT_SEND_DART_GIFT( ref PACKET data ) {
		Initialize_ANS( ref data );

		// get data
		GetData( ref GiftNickName, 32 );
		GetData( ref GiftMemberNo );
		GetData( ref GiftCode );
		
		Release_ANS();
	}

	// send send
	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();
			
		// set data
		SetData( ref GiftNickName, 32 );
		SetData( ref GiftMemberNo );
		SetData( ref GiftCode );
		
		Release_REQ( ref pNetMgr );
	}
}
