/// <summary>
/// Send-only request whose body is the uint AddJungleCash. The field is written after the
/// constructor has set the protocol id.
/// </summary>
public class REQ_ADD_JUNGLE_CASH_UPDATE : PACKET {
	
	public uint		AddJungleCash;

	public REQ_ADD_JUNGLE_CASH_UPDATE( ) {
		ptcl = (ushort)P.ptcl.REQ_ADD_JUNGLE_CASH_UPDATE;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		// set data
		SetData( ref AddJungleCash );

		Release_REQ( ref pNetMgr );
	}
}
