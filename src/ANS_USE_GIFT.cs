/// <summary>
/// Decodes a gift-use answer made of a single result byte. eAnsCode lists success and the coin,
/// cash, item and general failures.
/// </summary>
public class ANS_USE_GIFT : PACKET {

	public enum eAnsCode
	{
		USE_GIFT_SUCCESS		= 0x00,
		USE_GIFT_FAIL_COIN	= 0x01,
		USE_GIFT_FAIL_CASH	= 0x02,
		USE_GIFT_FAIL_ITEM	= 0x03,
		USE_GIFT_FAIL			= 0x04
	}; 

	public byte		AnsCode;

	public ANS_USE_GIFT( ref PACKET data ) {
		Initialize_ANS( ref data );

		GetData( ref AnsCode );
		
		Release_ANS();
	}
}
