/// <summary>
/// Decodes an answer that holds a result byte, whose values eAnsCode lists, followed by the uint
/// TotalCoin. The two are read in that order.
/// </summary>
public class ANS_UPDATE_RECOMMAND : PACKET {

	public enum eAnsCode
	{
		RECOMMAND_UPDATE_SUCESS	= 0x00,
		RECOMMAND_UPDATE_FAIL		= 0x01
	}; 

	public byte		AnsType;
	public uint		TotalCoin;
	public ANS_UPDATE_RECOMMAND( ref PACKET data ) {
		Initialize_ANS( ref data );

		GetData( ref AnsType );
		GetData( ref TotalCoin );
		
		Release_ANS();
	}
}
