/// <summary>
/// Send-only request whose only field is named JungleCashCode, a uint. SendData writes it between
/// Initialize_REQ and Release_REQ.
/// </summary>
public class REQ_BUY_JUNGLE_COIN_GIFTCARD_ITEM : PACKET {
	
	public uint		JungleCashCode;

	public REQ_BUY_JUNGLE_COIN_GIFTCARD_ITEM( ) {
		ptcl = (ushort)P.ptcl.REQ_BUY_JUNGLE_COIN_GIFTCARD_ITEM;
	}
	
	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();
		
		// set data
		SetData( ref JungleCashCode );
		
		Release_REQ( ref pNetMgr );
	}
}
