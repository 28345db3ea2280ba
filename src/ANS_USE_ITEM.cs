/// <summary>
/// Reply to using an item; AnsCode holds an eAnsCode value.
/// </summary>
public class ANS_USE_ITEM : PACKET {

	public enum eAnsCode
	{
		USE_ITEM_SUCCESS		= 0x00,		//성공
		USE_ITEM_MONEY_ERROR	= 0x01,		//캐쉬와 코인이 맞지 않을 때
		NOT_EXIST_ITEM		= 0x02,		//회원이 가진 아이템이 아닐 때
		USE_ITEM_FAIL			= 0x03		//실패
	};

	public byte		AnsCode;

	public ANS_USE_ITEM( ref PACKET data ) {
		Initialize_ANS( ref data );

		GetData( ref AnsCode );
		
		Release_ANS();
	}
}
