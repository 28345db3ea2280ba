using UnityEngine;

public class ANS_MAKE_FRIEND_ROOM : PACKET
{
	public byte AnsCode;
	
	public enum eAnsCode
	{
		MAKE_FRIEND_ROOM_SUCCESS				= 0,	// 친구와함께 게임룸 만들기 성공
		MAKE_FRIEND_ROOM_FAIL					= 1,	// 친구와함께 게임룸 만들기 실패
	}

	public ANS_MAKE_FRIEND_ROOM( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		
		Release_ANS();
	}
}
