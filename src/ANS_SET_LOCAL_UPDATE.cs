/*
 * Reads a local update result and the int LocalInfo; code 1 means the requested local matches the
 * current one.
 */
using UnityEngine;

public class ANS_SET_LOCAL_UPDATE : PACKET 
{
	public byte AnsCode	;
	public int LocalInfo;
	
	public enum eAnsCode
	{
		SET_LOCAL_UPDATE_SUCCESS		= 0,
		SET_LOCAL_SAME_LOCAL			= 1,
		SET_LOCAL_UPDATE_FAIL			= 2,
	}
	
	

	public ANS_SET_LOCAL_UPDATE( ref PACKET data  )
	{
		Initialize_ANS( ref data );
		GetData( ref AnsCode );
		GetData( ref LocalInfo );

		Release_ANS();
	}
}
