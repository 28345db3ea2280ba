/*
 * Reads a leave result and the ushort UID; here 0 means failure and 1 success.
 */
using UnityEngine;

public class ANS_LEAVE_GAMEROOM : PACKET 
{
	public byte AnsCode;
	public  ushort UID	  ;
	
	public enum eAnsCode
	{
		FAIL_LEAVE_GAMEROOM		= 0,
		SUCCESS_LEAVE_GAMEROOM	= 1,
	}
	
	
	
	public ANS_LEAVE_GAMEROOM( ref PACKET data )
	{
		Initialize_ANS( ref data  );
		
		GetData( ref AnsCode );
		GetData( ref UID	  );
		
		Release_ANS();
	}
}
