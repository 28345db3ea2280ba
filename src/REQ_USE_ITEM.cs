/// <summary>
/// Sends exactly three uint item slots, zeroed at construction, followed by Count. All three slots
/// go out whatever value Count holds.
/// </summary>
public class REQ_USE_ITEM : PACKET {
	
	public uint[]	HaveItem;
	public byte		Count;

	public REQ_USE_ITEM( ) {
		ptcl = (ushort)P.ptcl.REQ_USE_ITEM;

		HaveItem = new uint[3];

		for(int i=0; i<3; ++i)
			HaveItem[i] = 0;
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		// set data
		for(int i=0; i<3; ++i)
			 SetData( ref HaveItem[i] );
		
		 SetData( ref Count );

		Release_REQ( ref pNetMgr );
	}
}
