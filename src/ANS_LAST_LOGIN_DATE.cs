/*
 * Reads a result byte into AnsType, whose values eAnsCode lists, then the last login date as a
 * long.
 */
using UnityEngine;

public class ANS_LAST_LOGIN_DATE : PACKET
{
	public byte  AnsType;
	public long	 Last_Login_Date;
	
	public enum eAnsCode
	{
		LAST_LOGIN_DATE_SUCESS	= 0,
		LAST_LOGIN_DATE_FAIL	= 1,
	}

	
	public ANS_LAST_LOGIN_DATE( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsType );
		GetData( ref Last_Login_Date );

		Release_ANS();
	}	
}
