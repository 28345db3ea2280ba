/*
 * Reads a level update in the same layout as ANS_LEVEL_INFO, with a uint TotalExp added at the
 * end.
 */
using UnityEngine;

public class ANS_SET_UPDATE_LEVEL_INFO : PACKET 
{
	#region Variables
	
	public enum eAnsCode
	{
		/// <summary>
		/// Implicit values: success is 0, failure is 1 and YOU_HACK_USER is 2.
		/// </summary>
		SUCESS_LEVEL_UPDATE,
		FAILE_LEVEL_UPDATE,
		YOU_HACK_USER,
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
	public uint TotalExp;
	
	#endregion
	
	public ANS_SET_UPDATE_LEVEL_INFO( ref PACKET data )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		GetData( ref LevelType );
		GetData( ref Relative_class_rank );
		GetData( ref Level );
		GetData( ref TotalExp );
		
		Release_ANS();
	}
}
