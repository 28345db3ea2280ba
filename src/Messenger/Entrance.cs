/*
 * Builds the request for one page of entrance channels and parses the replies for that page and
 * for jungle cash and coin updates. A request's constructor sets its protocol number. SendData
 * then opens a write stream behind an 8-byte header, appends the body fields and hands the packet
 * to NetServer through Release_REQ. Each answer's constructor wraps the received body in a reader,
 * reads the fields in the exact order the server wrote them, and closes the reader.
 */
using System;
using UnityEngine;
using Network;

namespace Messenger
{
/*
 * ENTRANCE INFO
 */
public class REQ_ENTRANCE_INFO : PACKET
{
	/*****
	 * - PARAMETER
	 *****/
	public byte ChannelPage;
	
	public REQ_ENTRANCE_INFO()
		: base()
	{
		ptcl = 10004;
		
		ChannelPage = 0;
	}
	
	public void SendData (ref  NetServer pNetMgr)
	{
		Initialize_REQ ();
		// The page byte is the whole body, so the queued packet is 9 bytes: 8 of header and 1 of
		// data.
		SetData (ref ChannelPage);
		Release_REQ (ref pNetMgr);
	}
}

/// <summary>
/// One channel record is 40 bytes on the wire: three 2-byte values, a 32-byte UTF-16 address and a
/// 2-byte port.
/// </summary>
public class ENTRANCE_CHANNEL
{
	/*****
	 * - PARAMETER
	 *****/
	public ushort ZoneNumber;
	public ushort ID;
	public ushort UserCount;
	public string IP;
	public ushort Port;
}

public class ANS_ENTRANCE_INFO : PACKET
{
	/*****
	 * - PARAMETER
	 *****/
	public byte ChannelPage;						// Curerent Channel Page
	public byte ChannelPageCount;					// Channel Page Count Of All
	public byte ChannelCount;						// Apply Channel Count
	public ENTRANCE_CHANNEL [] Channel;				// Channel Info(Array)
	
	public ANS_ENTRANCE_INFO(ref PACKET data): base()
	{
		Initialize_ANS(ref data);
		
		GetData(ref ChannelPage);
		GetData(ref ChannelPageCount);
		GetData(ref ChannelCount);
		
		// Twenty records are read whatever ChannelCount says, so the body is 3 + 20 × 40 = 803
		// bytes.
		Channel = new ENTRANCE_CHANNEL[20];
		for (int i = 0; i < 20; ++i) {
			Channel [i] = new ENTRANCE_CHANNEL ();
			GetData (ref Channel [i].ZoneNumber);		// Zone Number
			GetData (ref Channel [i].ID);				// Channel ID
			GetData (ref Channel [i].UserCount);		// Channel Connection Client Count
			GetData (ref Channel [i].IP, NetDefine.IP_LEN);	// IP
			GetData (ref Channel [i].Port);				// Port
		}

		Release_ANS();
	}
}


public class ANS_ : PACKET
{
	/*****
	 * - PARAMETER
	 *****/
	public ANS_(ref PACKET data)
		: base()
	{
		Initialize_ANS (ref data);
		Release_ANS ();
	}
	
	public override void Process ()
	{
		
	}
}
/*
 * ==================== JUNGLE COIN CACHING ====================
 */

/*
 * ADD JUNGLE CASH[W/R]
 */
public class ANS_ADD_JUNGLE_CASH_UPDATE : PACKET
{
	/*****
	 * - PARAMETER
	 *****/
	public enum eAnsCode
	{
		SUCESS_ADD_JUNGLE_CASH,
		ADD_ZERO_JUNGLE_CASH,
		FAIL_ADD_JUNGLE_CASH,
        OBTAIN_OFFLINE_CASH_OVER,
		ENOUGH_CHARGE_GIFT_LIMITED,
		ENOUGH_GIFT_LIMITED,
	}
	public byte AnsCode;
	public UInt32 TotalJungleCash;
	
	public ANS_ADD_JUNGLE_CASH_UPDATE(ref PACKET data)
		: base()
	{
		Initialize_ANS (ref data);
		GetData (ref AnsCode);
		GetData (ref TotalJungleCash);
		Release_ANS ();
	}
}

/*
 * ADD JUNGLE COIN[W/R]
 */
public class ANS_ADD_JUNGLE_COIN_UPDATE : PACKET
{
	/*****
	 * - PARAMETER
	 *****/
	public enum eAnsCode
	{
		SUCESS_ADD_JUNGLE_COIN,
		ADD_LIMIT_MAX_JUNGLE_COIN,
		ADD_ZERO_JUNGLE_COIN,
		FAIL_ADD_JUNGLE_COIN,
		OOOOPS,
	}
	
	public byte AnsCode;
	public uint TotalJungleCoin;
	
	public ANS_ADD_JUNGLE_COIN_UPDATE(ref PACKET data)
		: base()
	{
		Initialize_ANS (ref data);
		GetData (ref AnsCode);
		GetData (ref TotalJungleCoin);
		Release_ANS ();
	}
}
}
