/*
 * Reads a loading-end result code and a long sequence number.
 */
using UnityEngine;

public class ANS_LOADING_END : PACKET
{
	public byte  AnsCode;
	public long Sequence_Number;
	
	public enum eAnsCode
	{
		ERROR_POSITION		= 0,
		ERROR_LOADING_COUNT	= 1,
		ERROR_USER_COUNT	= 2,
		/// <summary>
		/// Errors take 0 to 2 and 4 to 6; only 3 means success.
		/// </summary>
		SUCCESS				= 3,
		ANSCODE_OPPONENT_DISCONNECT	= 4,
		ANSCODE_UNFREEZING_TIMEOUT	= 5,
		ANSCODE_UNKNOWN_ERROR		= 6,
	}
	
	

	public ANS_LOADING_END( ref PACKET data )
	{
		Initialize_ANS( ref data );
		GetData( ref AnsCode );
		GetData( ref Sequence_Number );
		Release_ANS();
	}
}
