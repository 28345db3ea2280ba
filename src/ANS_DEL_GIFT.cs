/*
 * Reads the single result byte of a gift deletion, where 0 is success and 1 is failure.
 */
using UnityEngine;

public class ANS_DEL_GIFT : PACKET
{
	public byte AnsCode;
	
	private enum Ret
	{
		DEL_GIFT_SUCCESS = 0,
		DEL_GIFT__FAIL = 1,
	};
	
	public ANS_DEL_GIFT( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		
		Release_ANS();
	}
}
