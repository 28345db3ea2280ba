using UnityEngine;

public class ANS_CONTINUE_GAME_INFO : PACKET
{
	public byte AnsCode;
	public uint TotalCash;
	
	public enum eAnsCode
	{
		ANS_CONTINUE_SUCCESS 		= 0,	// 이어하기 코인/캐쉬 보충 성공
		ANS_CONTINUE_FAIL			= 1,	// 이어하기 코인/캐쉬 보충 실패 (이어할 게임캐쉬 또는 정글캐쉬가 부족합니다.)
	}
	
	
	/// <summary>
	/// TotalCash is read even when AnsCode is ANS_CONTINUE_FAIL, so it is always present.
	/// </summary>
	public ANS_CONTINUE_GAME_INFO( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		GetData( ref TotalCash );
		
		Release_ANS();
	}
}
