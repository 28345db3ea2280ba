/// <summary>
/// Keep-alive event that carries one long, m_Time, in both directions. SendData writes it and the
/// receiving constructor reads it back, so the same field serves sending and receiving.
/// </summary>
public class EVENT_KEEP_ALIVE_CLIENT : PACKET {
	// RCV
	///////////	클라이언트 Time Check	/////////
	public long	m_Time;
	////////////////////////////////////////////

	public EVENT_KEEP_ALIVE_CLIENT() 
	{
		ptcl = (ushort)P.ptcl.EVENT_KEEP_ALIVE_CLIENT;
	}
	
	public EVENT_KEEP_ALIVE_CLIENT( ref PACKET data ) 
	{
		Initialize_ANS( ref data );
		
		// get data
		GetData( ref m_Time );
		
		Release_ANS();
	}
	
	// send send
	public void SendData( ref NetServer pNetMgr ) 
	{
		Initialize_REQ();

		// set data
		SetData( ref m_Time );
		
		Release_REQ( ref pNetMgr );
	}
}
