/// <summary>
/// Receive-only event with no body. Nothing is read between Initialize_ANS and Release_ANS.
/// </summary>
public class EVENT_GM_DUPLICATION_OUT : PACKET {

	public EVENT_GM_DUPLICATION_OUT( ref PACKET data ) {
		Initialize_ANS( ref data );
		
		Release_ANS();
	}

}
