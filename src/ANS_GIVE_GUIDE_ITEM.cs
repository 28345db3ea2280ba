/*
 * Reads a guide item grant: a result type, an item id and an item count.
 */
using UnityEngine;

public class ANS_GIVE_GUIDE_ITEM : PACKET
{
	public enum enumAnsType
	{
		/// <summary>
		/// Here failure is 0 and success is 1, the reverse of most of these replies.
		/// </summary>
		GIVE_GUIDE_ITEM_FAIL = 0,
		GIVE_GUIDE_ITEM_SUCC = 1,
	}
	
	public byte AnsType;				// 1 넘겨주는 결과 (성공, 실패)
	public int nItemID;
	public int nItemCount;
	
	public ANS_GIVE_GUIDE_ITEM( ref PACKET data )
	{
		Initialize_ANS( ref data );

		GetData( ref AnsType );
		GetData( ref nItemID );
		GetData( ref nItemCount );
		
		Release_ANS();
	}
}
