/// <summary>
/// Receive-only event with no body: the constructor opens the answer and releases it without
/// reading.
/// </summary>
public class EVENT_FORCE_OUT_BY_KEEP_ALIVE_CLIENT : PACKET {

	public EVENT_FORCE_OUT_BY_KEEP_ALIVE_CLIENT( ref PACKET data ) {
		Initialize_ANS( ref data );
		
		Release_ANS();
	}

}
