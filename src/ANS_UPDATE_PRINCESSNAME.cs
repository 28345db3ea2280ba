/// <summary>
/// Decodes a one-byte answer into AnsType, whose values eAnsCode lists. The read happens between
/// Initialize_ANS and Release_ANS.
/// </summary>
public class ANS_UPDATE_PRINCESSNAME : PACKET {
	
	public enum eAnsCode
	{
		PRINCESSNAME_UPDATE_SUCESS	= 0x00,
		PRINCESSNAME_UPDATE_FAIL		= 0x1
	};

	public byte AnsType;
	public ANS_UPDATE_PRINCESSNAME( ref PACKET data ) {
		Initialize_ANS( ref data );

		GetData( ref AnsType );
		
		Release_ANS();
	}
}
