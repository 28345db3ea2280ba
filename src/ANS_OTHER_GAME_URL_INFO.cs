/*
 * Reads a 104-length URL; when Process runs, it stores the URL in GlobalMyInfo, logs it and opens
 * it with Application.OpenURL.
 */
using UnityEngine;

public class ANS_OTHER_GAME_URL_INFO : PACKET 
{
	public string m_OtherGameURL;
	
	public ANS_OTHER_GAME_URL_INFO( ref PACKET data )
	{
		Initialize_ANS( ref data );

		GetData( ref m_OtherGameURL, 104 );

		Release_ANS();
	}
	
	public override void Process()
	{
		GlobalMyInfo.m_Url_MoreGames = m_OtherGameURL;
		
		Debug.Log( "m_OtherGameURL :: " + GlobalMyInfo.m_Url_MoreGames );
		
		Application.OpenURL( GlobalMyInfo.m_Url_MoreGames );
	}
}
