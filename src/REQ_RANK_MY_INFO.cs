/// <summary>
/// Request carrying one RankType byte, which SendData writes as the whole body.
/// </summary>
public class REQ_RANK_MY_INFO : PACKET {
	public byte	RankType;

	public REQ_RANK_MY_INFO()
    {
        ptcl = (ushort)P.ptcl.REQ_RANK_MY_INFO;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		SetData( ref RankType );
		
		Release_REQ( ref pNetMgr );
	}
}
