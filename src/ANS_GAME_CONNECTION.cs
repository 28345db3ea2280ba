/*
 * Reads the connection reply: result code, user id, nickname, last login time, the insert type and
 * its result, then the notice, check and download fields. Its strings are fixed fields of length
 * 32 or 104, as passed to GetData.
 */
using UnityEngine;

public class ANS_GAME_CONNECTION : PACKET 
{
	public byte AnsCode  ;
	public ushort UID	  ;
	public string NickName;
	public long LastLoginDate;
	public byte InsertType;
	public byte InsertAnsCode;
	public byte IsNotice		;
	public string NoticeURL		;
	public byte IsCheck			;
	public string CheckURL		;
	public string Download_Url		;
	
	public enum eAnsCode
	{
		/// <summary>
		/// Implicit values run from 0 to 11, so SUCCESS_CONNECTION is 1 and CHANGE_SERVER_INFO is
		/// 11.
		/// </summary>
		MAKE_CHAR_SUCCESS_CONNECTION = 0,
		SUCCESS_CONNECTION,
		FAIL_CHANNEL_FULL,
		FAIL_CHAR_CHANNEL_FULL,
		FAIL_PROTOCOL_VERSION,
		FAIL_CONNECTION,
		FAIL_DUPLICATION,
		FAIL_FULL_USER,
		MODIFY_USER,
		BLOCK_USER,
		NO_CHANGE_SERVER_INFO,
		CHANGE_SERVER_INFO,
	}
	
	public enum eInsertType
	{
		INSERT_TYPE_LOBBY	= 0,
		INSERT_TYPE_GAME	= 1,
		INSERT_TYPE_FRIEND = 2,
	}
	
	public enum eInsertAnsCode
	{
		INSERT_SUCESS = 0,
		INSERT_FAIL	  = 1,
	}
	
	public ANS_GAME_CONNECTION( ref PACKET data )
	{
		Initialize_ANS( ref data );
		GetData( ref AnsCode  );
		GetData( ref UID	  );
		GetData( ref NickName, 32 );
		GetData( ref LastLoginDate );
		GetData( ref InsertType );
		GetData( ref InsertAnsCode ); 
		GetData( ref IsNotice	   );	    
		GetData( ref NoticeURL	, 104 );	    
		GetData( ref IsCheck	   );	    
		GetData( ref CheckURL, 104 );	   
		GetData( ref Download_Url, 104 );	
		
		Release_ANS();
	}
}
