/*
 * Reads a result code and then exactly 100 one-byte flags into IsExist, one GetData call per slot
 * in index order.
 */
using UnityEngine;

public class ANS_EXIST_GAMEDB_BY_MEBER_NUMBER : PACKET
{
	public byte AnsCode;
	public byte[] IsExist;
	
	public enum eAnsCode
	{
		SUCESS_EXIST_GAMEDB_BY_MEBER_NUMBER		= 0,
		FAIL_EXIST_GAMEDB_BY_MEBER_NUMBER 		= 1,
	}
	

	public ANS_EXIST_GAMEDB_BY_MEBER_NUMBER( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		
		IsExist		= new byte[ 100 ];
		
		for( int i = 0; i < 100; ++i )
			GetData( ref IsExist[i] );
		
		Release_ANS();
	}
}
