/// <summary>
/// Request with two bytes, eAreaType then eRankType. Despite their names, both are plain byte
/// fields that the caller sets before SendData.
/// </summary>
public class REQ_RANK_MY_LIST : PACKET {
	public byte	eAreaType;	// eAreaType
	public byte	eRankType;	// eRankingType

	public REQ_RANK_MY_LIST()
    {
        ptcl = (ushort)P.ptcl.REQ_RANK_MY_LIST;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		SetData( ref eAreaType );
		SetData( ref eRankType );
		
		Release_REQ( ref pNetMgr );
	}
}
