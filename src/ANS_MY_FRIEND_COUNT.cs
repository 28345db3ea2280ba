using UnityEngine;

public class ANS_MY_FRIEND_COUNT : PACKET
{
	public byte  AnsType;
	public ushort  _TotalFriendList;
	
	public enum eAnsCode
	{
		SUCESS_MY_FRIEND_COUNT		= 0,	//친구 리스트 갯수 read
		FAIL_MY_FRIEND_COUNT		= 1,	//친구 리스트 갯수 read fail
	}
	

	public ANS_MY_FRIEND_COUNT( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsType );
		GetData( ref _TotalFriendList );
		
		Release_ANS();
	}	
}
