/// <summary>
/// Send-only request whose body is the uint AddJungleCoin. It goes out as zero unless a value is
/// set before SendData.
/// </summary>
public class REQ_ADD_JUNGLE_COIN_UPDATE : PACKET {
	
	public uint		AddJungleCoin;

	public REQ_ADD_JUNGLE_COIN_UPDATE( ) {
		ptcl = (ushort)P.ptcl.REQ_ADD_JUNGLE_COIN_UPDATE;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		// set data
		SetData( ref AddJungleCoin );

		Release_REQ( ref pNetMgr );
	}
}
