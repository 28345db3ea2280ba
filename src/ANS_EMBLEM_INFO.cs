using UnityEngine;

public class ANS_EMBLEM_INFO : PACKET 
{
	public byte AnsCode;
	public EMBLEM_INFO[] EmblemInfoData = new EMBLEM_INFO[8];
	
	public enum eAnsCode
	{
		EMBLEM_SUCCESS 		= 0,	// 엠블렘 읽기 성공
		EMBLEM_PAGE_ERROR	= 1,	// 엠블렘 읽기 실패 - 페이지Err
		EMBLEM_FAIL			= 2,	// 엠블렘 읽기 실패 - 기타
	}
	
	
	
	/// <summary>
	/// Exactly 8 emblem entries are always read, even on a page error, because the server sends a
	/// fixed-size block.
	/// </summary>
	public ANS_EMBLEM_INFO( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		
		// Each entry is read as index then value; the count of 8 must match the array size above.
		for( int i = 0; i < 8; ++i )
		{
			EmblemInfoData[i] = new EMBLEM_INFO();
			GetData( ref EmblemInfoData[i].EmblemIndex );
			GetData( ref EmblemInfoData[i].Value );
		}
		
		Release_ANS();
	}
}
