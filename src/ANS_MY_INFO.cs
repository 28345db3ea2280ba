/*
 * Reads the player's info in wire order: result code, local info, exp, wins, losses, dungeon max
 * point, guide value, a 32-length name and then IsRecomnad.
 */
using UnityEngine;

public class ANS_MY_INFO : PACKET 
{
	#region Variables
	
	public byte AnsCode	;
	public int LocalInfo;		
	public uint Exp	  ;	   
	public uint Win	  ;    
	public uint Lose	  ;  
	public uint DungeonMaxPoint	;	
	public int nGuide;
	public string PrincessName;
	public byte IsRecomnad;
	
	public enum eAnsCode
	{
		/// <summary>
		/// Implicit values: MY_INFO_SUCCESS is 0 and MY_INFO_FAIL is 1.
		/// </summary>
		MY_INFO_SUCCESS	,
		MY_INFO_FAIL	,
	}
	
	#endregion
	
	public ANS_MY_INFO( ref PACKET data  )
	{
		Initialize_ANS( ref data );
		
		GetData( ref AnsCode );
		GetData( ref LocalInfo );
		GetData( ref Exp );
		GetData( ref Win );
		GetData( ref Lose );
		GetData( ref DungeonMaxPoint );
		GetData( ref nGuide );
		GetData( ref PrincessName, 32 );
		GetData( ref IsRecomnad );
		
		Release_ANS();
	}
}
