/// <summary>
/// Send-only request whose body is a single uint, ExpCuponCode, written between Initialize_REQ and
/// Release_REQ.
/// </summary>
public class REQ_BUY_EXP_CUPON_ITEM : PACKET {
	
	public uint		ExpCuponCode;

	public REQ_BUY_EXP_CUPON_ITEM( ) {
		ptcl = (ushort)P.ptcl.REQ_BUY_EXP_CUPON_ITEM;
	}
	
	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();
		
		// set data
		SetData( ref ExpCuponCode );
		
		Release_REQ( ref pNetMgr );
	}
}
