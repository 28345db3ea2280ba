/*
 * Reads level info: a result code, a level type, the relative class rank and the shown level.
 */
using UnityEngine;

public class ANS_LEVEL_INFO : PACKET 
{
	#region Variables
	
	public enum eAnsCode
	{
		/// <summary>
		/// Implicit values: SUCESS_LEVEL_INFO is 0 and FAIL_LEVEL_INFO is 1.
		/// </summary>
		SUCESS_LEVEL_INFO,
		FAIL_LEVEL_INFO,
	}
	
	public enum eRankType
	{
		ABSOLUTE_GADE = 0,
		RELATIVE_PERCENT = 1,
		RELATIVE_GADE = 2
	}
	
	public byte AnsCode;
	public byte LevelType;
	public uint Relative_class_rank; 	//레벨산정할때 쓰는 상대평가 (1등,2등,3등)
	public uint Level;					//보여지는 레벨

	#endregion
	
	public ANS_LEVEL_INFO( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		GetData( ref LevelType );
		GetData( ref Relative_class_rank );
		GetData( ref Level );
		
		Release_ANS();
	}
}
