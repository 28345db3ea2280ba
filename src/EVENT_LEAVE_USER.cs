/// <summary>
/// Receive-only event whose body is a single uint, read into UID.
/// </summary>
public class EVENT_LEAVE_USER : PACKET {

	public uint UID;

	public EVENT_LEAVE_USER( ref PACKET data ) {
		Initialize_ANS( ref data );
		GetData( ref UID );
		Release_ANS();
	}

}
