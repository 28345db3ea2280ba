/*
 * Sends the routing exit and connect requests and reads the one-byte answer to a connect.
 */
using UnityEngine;
using Network;

/*
 * Routing
 */
namespace Messenger
{
/*
 * ROUTING CONNECTION (INSTANT)
 */
public class REQ_ROUTING_EXIT : PACKET
{
	/*****
	 * - PARAMETER
	 *****/
	public REQ_ROUTING_EXIT()
		: base()
	{
		ptcl = 10001;
	}
	
	public void SendData (ref  NetServer pNetMgr)
	{
		Initialize_REQ ();
		// No body is written, so the packet is just its 8-byte header.
		Release_REQ (ref pNetMgr);
	}
}

public class REQ_ROUTING_CONNECTION : PACKET
{
	/*****
	 * - PARAMETER
	 *****/
	public ushort PtclVersion;
	public REQ_ROUTING_CONNECTION()
		: base()
	{
		ptcl = 10002;
		PtclVersion = 3;				// Client has self constant version that's 3
	}
	
	public void SendData (ref  NetServer pNetMgr)
	{
		Initialize_REQ ();
		// The version goes out as a 2-byte value, giving a 10-byte packet.
		SetData (ref PtclVersion);
		Release_REQ (ref pNetMgr);
	}
}
public class ANS_ROUTING_CONNECTION : PACKET
{
	/*****
	 * - PARAMETER
	 *****/
	public enum Connection
	{
		FAIL_CONNECTION		= 0,
		SUCCESS_CONNECTION	= 1,
	}

	public byte AnsCode;

	public ANS_ROUTING_CONNECTION(ref PACKET data) : base()
	{
		Initialize_ANS(ref data);
		GetData(ref AnsCode);								// PARAMETER 1
		Release_ANS();
	}
}
}
