/// <summary>
/// Sends a fixed block of 100 long member numbers that the constructor fills with zero. All 100 go
/// out on every send, so unused slots stay zero.
/// </summary>
public class REQ_EXIST_GAMEDB_BY_MEBER_NUMBER : PACKET {

	public long[]	Member_Number;

	public REQ_EXIST_GAMEDB_BY_MEBER_NUMBER( ) {
		ptcl = (ushort)P.ptcl.REQ_EXIST_GAMEDB_BY_MEBER_NUMBER;
   
		Member_Number = new long[100];
		for(int i = 0;i < 100; i++)
		{
			Member_Number[i] = 0;
		}
	}

	public void SendData( ref NetServer pNetMgr ) {
		Initialize_REQ();

		// set data
		for(int i = 0; i < 100; i++)
			SetData( ref Member_Number[i] );

		Release_REQ( ref pNetMgr );
	}
}
