/// <summary>
/// Sends a fixed array of 30 longs, each preset to -1 in the constructor. Slots that are left
/// unfilled go out as -1.
/// </summary>
public class REQ_RANK_USER_LIST : PACKET {
	public long[] list = new long[30];

	public REQ_RANK_USER_LIST()
    {
		ptcl = (ushort)P.ptcl.REQ_RANK_USER_LIST;

		for ( int i=0; i<30; ++i )
			list[i] = -1;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		for ( int i=0; i<30; ++i )
			SetData( ref list[i] );
		
		Release_REQ( ref pNetMgr );
	}
}
