/*
 * Reads a cheat type byte and three int arguments, data_1 to data_3.
 */
using UnityEngine;

public class ANS_GM_CHEAT_COMMAND : PACKET
{
	public enum CheatType
	{
		GM_CHEAT_NONE = 0,
		GM_CHEAT_COIN,		
		GM_CHEAT_CASH,
		GM_CHEAT_EMBLEM,
		GM_CHEAT_JOYPOT,
		GM_CHEAT_EXP,
		GM_CHEAT_LEVEL,
		/// <summary>
		/// Implicit values give COIN 1 through LEVEL 6, leaving MAX_GM_CHEAT at 7, the number of
		/// entries before it.
		/// </summary>
		MAX_GM_CHEAT
	}
	
	public byte		btCheatType;
	public int		data_1;
	public int		data_2;
	public int		data_3;

	public ANS_GM_CHEAT_COMMAND( ref PACKET data )
	{
		Initialize_ANS( ref data );

		GetData( ref	btCheatType		);
		GetData( ref	data_1			);
		GetData( ref	data_2			);
		GetData( ref	data_3			);

		Release_ANS();
	}
}
