/// <summary>
/// Send-only request whose body is the uint JungleCoinCuponCode. It is written as the only field
/// between Initialize_REQ and Release_REQ.
/// </summary>
public class REQ_BUY_JUNGLE_COIN_CUPON_ITEM : PACKET {
	
	public uint		JungleCoinCuponCode;

	public REQ_BUY_JUNGLE_COIN_CUPON_ITEM( ) {
		ptcl = (ushort)P.ptcl.REQ_BUY_JUNGLE_COIN_CUPON_ITEM;
	}
	
	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();
		
		// set data
		SetData( ref JungleCoinCuponCode );
		
		Release_REQ( ref pNetMgr );
	}
}
