/*
 * Same shape as the cash reply, but the uint read after the result code is a coin amount.
 */
using UnityEngine;

public class ANS_JUNGLE_COIN_INFO : PACKET
{
	public byte AnsCode;
	public uint Coin;
	
	public enum eAnsCode
	{
		Success = 0,
		Fail	= 1,
	}
	
	
	public ANS_JUNGLE_COIN_INFO( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		GetData( ref Coin );
		
		Release_ANS();
	}
}
