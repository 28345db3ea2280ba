/*
 * Defines the wire messages for the seed-pot feature. Each request class sets its protocol number
 * in the constructor and, in SendData, writes its fields between Initialize_REQ and Release_REQ.
 * Each answer class reads its fields in its constructor between Initialize_ANS and Release_ANS.
 * The order and types used in those calls are the wire layout, so reordering or retyping a field
 * changes what the other side parses.
 */
using System;

public class REQ_JOYPOT_INFO : PACKET
{
	/// <summary>
	/// Declared int here, while REQ_BUY_JOYPOT_POT uses a byte Page; the field type picks which
	/// SetData overload writes it.
	/// </summary>
	public int		Page;

	public REQ_JOYPOT_INFO()
	{
		ptcl = 20058;
	}

	public void SendData(ref NetServer pNetMgr)
	{
		Initialize_REQ();
		SetData(ref Page);
		Release_REQ(ref pNetMgr);
	}
}

/// <summary>
/// One slot record as parsed by ANS_JOYPOT_INFO. The wire order differs from the declaration order;
/// for example, CharCode follows FlowerPotCode.
/// </summary>
public class JOYPOT_INFO
{
	public byte					Page;
	public byte					Slot_Index;
	public uint					SeedCode;
	public uint					FlowerPotCode;
	public enum_JoyPotState		JoypotState;
	public long					LastCareDate;
	public long					temp;
	public uint					CurCharCode;
	public enum_LackJoyLevel	JoyPotLevel;
	public uint					JoyPotExp;
	public long					LeftExpTime;
	public long					StartTime;
	public uint[]				CharCode = new uint[3];
	public uint[]				JoyPotGiftCode = new uint[3];
}

public class ANS_JOYPOT_INFO : PACKET
{
	public byte				AnsCode;
	public int				Page;
	/// <summary>
	/// Nine slots per page, matching the mLine/9 and mLine%9 split used by MySeed's packets.
	/// </summary>
	public JOYPOT_INFO[]	JoypotData = new JOYPOT_INFO[9];

	public ANS_JOYPOT_INFO(ref PACKET data)
	{
		Initialize_ANS(ref data);
		GetData(ref AnsCode);
		GetData(ref Page);
		// Exactly nine records are read, whatever they contain.
		for (int i = 0; i < 9; ++i)
		{
			JoypotData[i] = new JOYPOT_INFO();
			GetData(ref JoypotData[i].Page);
			GetData(ref JoypotData[i].Slot_Index);
			GetData(ref JoypotData[i].SeedCode);
			GetData(ref JoypotData[i].FlowerPotCode);
			GetData(ref JoypotData[i].CharCode[0]);
			GetData(ref JoypotData[i].CharCode[1]);
			GetData(ref JoypotData[i].CharCode[2]);

			// Enum fields arrive as an int and are cast, so any int value is accepted.
			int		nValue = 0;
			GetData(ref nValue);
			JoypotData[i].JoypotState = (enum_JoyPotState)nValue;
			GetData(ref JoypotData[i].LastCareDate);
			GetData(ref JoypotData[i].temp);
			GetData(ref JoypotData[i].CurCharCode);
			GetData(ref nValue);
			JoypotData[i].JoyPotLevel = (enum_LackJoyLevel)nValue;
			GetData(ref JoypotData[i].JoyPotExp);
			GetData(ref JoypotData[i].LeftExpTime);
			GetData(ref JoypotData[i].JoyPotGiftCode[0]);
			GetData(ref JoypotData[i].JoyPotGiftCode[1]);
			GetData(ref JoypotData[i].JoyPotGiftCode[2]);
			GetData(ref JoypotData[i].StartTime);
		}
		Release_ANS();
	}

	/// <summary>
	/// Values the AnsCode byte is compared against.
	/// </summary>
	public enum eAnsCode
	{
		INQUIRY_SUCCESS		= 0,
		INQUIRY_NOT_LOAD	= 1,
		INQUIRY_FAIL		= 2,
	}
}

public class REQ_SERVERTIME_INFO : PACKET
{
	/// <summary>
	/// Request without a body; only the protocol number is sent.
	/// </summary>
	public REQ_SERVERTIME_INFO()
	{
		ptcl = 20102;
	}

	public void SendData(ref NetServer pNetMgr)
	{
		Initialize_REQ();
		Release_REQ(ref pNetMgr);
	}
}

public class ANS_SERVERTIME_INFO : PACKET
{
	public long		CurrentServerTime;

	public ANS_SERVERTIME_INFO(ref PACKET data)
	{
		Initialize_ANS(ref data);
		GetData(ref CurrentServerTime);
		Release_ANS();
	}
}

public class REQ_USER_JOYPOT_CARE_END_DATE_INFO : PACKET
{
	public REQ_USER_JOYPOT_CARE_END_DATE_INFO()
	{
		ptcl = 20054;
	}

	public void SendData(ref NetServer pNetMgr)
	{
		Initialize_REQ();
		Release_REQ(ref pNetMgr);
	}
}

public class ANS_USER_JOYPOT_CARE_END_DATE_INFO : PACKET
{
	public byte		AnsCode;
	public long		CareEndDate;

	public ANS_USER_JOYPOT_CARE_END_DATE_INFO(ref PACKET data)
	{
		Initialize_ANS(ref data);
		GetData(ref AnsCode);
		GetData(ref CareEndDate);
		Release_ANS();
	}

	public enum eAnsCode
	{
		USER_JOYPOT_CARE_END_DATE_INFO_SUCESS	= 0,
		USER_JOYPOT_CARE_END_DATE_INFO_FAIL		= 1,
	}
}

public class REQ_REPRESENTATIVE_JOYPOT_INFO : PACKET
{
	public REQ_REPRESENTATIVE_JOYPOT_INFO()
	{
		ptcl = 20104;
	}

	public void SendData(ref NetServer pNetMgr)
	{
		Initialize_REQ();
		Release_REQ(ref pNetMgr);
	}
}

public class ANS_REPRESENTATIVE_JOYPOT_INFO : PACKET
{
	public uint		JoypotCode;
	public uint		PotCode;

	public ANS_REPRESENTATIVE_JOYPOT_INFO(ref PACKET data)
	{
		Initialize_ANS(ref data);
		GetData(ref JoypotCode);
		GetData(ref PotCode);
		Release_ANS();
	}
}

public class REQ_BUY_JOYPOT_SEED : PACKET
{
	public uint		JoypotSeedCode;

	public REQ_BUY_JOYPOT_SEED()
	{
		ptcl = 20070;
	}

	public void SendData(ref NetServer pNetMgr)
	{
		Initialize_REQ();
		SetData(ref JoypotSeedCode);
		Release_REQ(ref pNetMgr);
	}
}

/// <summary>
/// AnsCode holds one of the Ret values below.
/// </summary>
public class ANS_BUY_JOYPOT_SEED : PACKET
{
	public byte		AnsCode;

	public ANS_BUY_JOYPOT_SEED(ref PACKET data)
	{
		Initialize_ANS(ref data);
		GetData(ref AnsCode);
		Release_ANS();
	}

	public enum Ret
	{
		BUY_JOYPOT_SEED_SUCCESS			= 0,
		BUY_JOYPOT_SEED_SHORTAGE_MONEY	= 1,
		BUY_JOYPOT_SEED_DUPLICATION		= 2,
		BUY_JOYPOT_SEED_LEVEL_ERROR		= 3,
		BUY_JOYPOT_SEED_NOT_FIND		= 4,
		BUY_JOYPOT_SEED_FAIL			= 5,
	}
}

public class EVENT_SEND_SEED_GIFT : PACKET
{
	public string	GiftNickName;
	public long		GiftMemberNo;
	public uint		GiftCode;

	public EVENT_SEND_SEED_GIFT()
	{
		ptcl = 20148;
	}

	/// <summary>
	/// The same message type serves both directions: this constructor parses an incoming one and
	/// SendData sends one, in the same field order.
	/// </summary>
	public EVENT_SEND_SEED_GIFT(ref PACKET data)
	{
		Initialize_ANS(ref data);
		// The nickname is a fixed 32-length field both when read and when written.
		GetData(ref GiftNickName, 32);
		GetData(ref GiftMemberNo);
		GetData(ref GiftCode);
		Release_ANS();
	}

	public void SendData(ref NetServer pNetMgr)
	{
		Initialize_REQ();
		SetData(ref GiftNickName, 32);
		SetData(ref GiftMemberNo);
		SetData(ref GiftCode);
		Release_REQ(ref pNetMgr);
	}
}

public class REQ_BUY_JOYPOT_POT : PACKET
{
	/// <summary>
	/// Page and Index locate the slot, like Page and Slot_Index in the exp and state packets.
	/// </summary>
	public byte		Page;
	public byte		Index;
	public uint		JoypotPotCode;

	public REQ_BUY_JOYPOT_POT()
	{
		ptcl = 20072;
	}

	public void SendData(ref NetServer pNetMgr)
	{
		Initialize_REQ();
		SetData(ref Page);
		SetData(ref Index);
		SetData(ref JoypotPotCode);
		Release_REQ(ref pNetMgr);
	}
}

public class ANS_BUY_JOYPOT_POT : PACKET
{
	public byte		AnsCode;

	public ANS_BUY_JOYPOT_POT(ref PACKET data)
	{
		Initialize_ANS(ref data);
		GetData(ref AnsCode);
		Release_ANS();
	}

	public enum Ret
	{
		BUY_JOYPOT_POT_SUCCESS				= 0,
		BUY_JOYPOT_POT_SHORTAGE_MONEY		= 1,
		BUY_JOYPOT_POT_PAGE_INDEX_ERROR		= 2,
		BUY_JOYPOT_POT_NOT_FIND				= 3,
		BUY_JOYPOT_POT_FAIL					= 4,
	}
}
