/// <summary>
/// Receive-only event with no body to read between Initialize_ANS and Release_ANS.
/// </summary>
public class EVENT_ROOM_OUT : PACKET {

	public EVENT_ROOM_OUT( ref PACKET data ) {
		Initialize_ANS( ref data );

		Release_ANS();
	}

}
