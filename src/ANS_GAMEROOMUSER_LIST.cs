/*
 * Reads the game room's user list: a result code, a user count, then two fixed GAMEROOMUSER
 * records filled field by field. Both records are always read, whatever UserCount holds, so the
 * packet carries two user slots every time.
 */
using UnityEngine;

public class GAMEROOMUSER
{
	public enum eStartState
	{
		START_STATE			= 0,
		NONE_START_STATE	= 1,
	}

	public string NickName;
	public ushort UID	  ;
	public byte  Level	  ;
	public uint Win	   ;	
	public uint Lose	  ;
	public uint Current_Straight_win	;
	public uint Max_Straight_win	;	
	public uint JoypotCode	;
	public uint PotCode;
	public uint SeedLevel;
	public uint SeedState;
	public long MemberNo;
	public int Local;
	public byte StartState;
}

public class ANS_GAMEROOMUSER_LIST : PACKET
{
	public byte AnsCode;
	public byte UserCount;
	public GAMEROOMUSER[] User;
	
	public enum eAnsCode
	{
		/// <summary>
		/// Values are implicit, so ERROR_POSITION is 0 and SUCCESS_GAMEROOMUSER_LIST is 2; success
		/// is not zero in this reply.
		/// </summary>
		ERROR_POSITION				,
		NOT_LOAD_GAMEROOMUSER_LIST	,
		SUCCESS_GAMEROOMUSER_LIST	,
		Error_Sync					,
		Exist_No_Receiver			,
	}
	

	
	public ANS_GAMEROOMUSER_LIST( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		GetData( ref UserCount );
		
		User = new GAMEROOMUSER[ 2 ];
		
		for( int i = 0; i < 2; ++i )
		{
			User[i] = new GAMEROOMUSER();
			// NickName is a fixed field of length 32, and the reads below must follow the record
			// layout field for field or every later field shifts.
			GetData( ref User[i].NickName, 32 );
			GetData( ref User[i].UID	  );
			GetData( ref User[i].Level	  );
			GetData( ref User[i].Win	  );
			GetData( ref User[i].Lose	  );
			GetData( ref User[i].Current_Straight_win );
			GetData( ref User[i].Max_Straight_win );
			GetData( ref User[i].JoypotCode	);
			GetData( ref User[i].PotCode );
			GetData( ref User[i].SeedLevel );
			GetData( ref User[i].SeedState );			
			GetData( ref User[i].MemberNo );
			GetData( ref User[i].Local );
			GetData( ref User[i].StartState );
		}
		
		Release_ANS();
	}
	
	
}
