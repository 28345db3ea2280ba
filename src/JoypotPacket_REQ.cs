/*
 * Request packets for joypot actions such as buying special items, deleting seeds, characters and
 * gift codes, setting a representative joypot, sending gifts, and updating care state and
 * experience are built here, and matching answer packets are read back. Each request sets its
 * protocol id in the constructor, and SendData writes fields in a fixed order between
 * Initialize_REQ and Release_REQ. Each answer reads fields in the same fixed way between
 * Initialize_ANS and Release_ANS. The JoyObj classes turn joypot data into scene objects through
 * G5_OneLobby.inst.CreateObj and DestroyObj, with the main object, effect and parent shared
 * through mObj, mEffect and mParent. JoyObj_Enemy builds one of these objects from raw codes for
 * the opponent.
 */
using UnityEngine;

//-----------------------------------------------------------------------------------------------
// 2012.09.19
// JOYPOT SPECIAL ITEM
//-----------------------------------------------------------------------------------------------

public class REQ_BUY_JOYPOT_SPECIAL_ITEM : PACKET
{
	public byte Page;
	public byte Index;
	public uint ItemCode;
	public uint CharCode;

	public REQ_BUY_JOYPOT_SPECIAL_ITEM()
	{
		// The protocol id is fixed at construction, so a caller only fills the public fields and
		// calls SendData.
		ptcl	= (int)PROTOCOL.PRT_C2G_BUY_JOYPOT_SPECIAL_ITEM;
	}

	public void SendData(ref NetServer pNetMgr)
	{
		// Initialize_REQ must come before any SetData. Release_REQ comes last and is the only step
		// that receives the NetServer. The SetData call order and each field's type set the byte
		// layout: here a byte page, a byte index, then two uints.
		Initialize_REQ();
		SetData(ref Page);
		SetData(ref Index);
		SetData(ref ItemCode);
		SetData(ref CharCode);
		Release_REQ(ref pNetMgr);
	}
}

public class ANS_BUY_JOYPOT_SPECIAL_ITEM : PACKET
{
	/// <summary>
	/// Members take the default values 0 to 5 in declaration order. An AnsCode of 2 therefore
	/// matches BUY_JOYPOT_SPECIAL_ITME_MONEY_ERROR, and inserting a member would shift every later
	/// value.
	/// </summary>
	public enum Ret
	{
		BUY_JOYPOT_SPECIAL_ITME_SUCCESS,
		BUY_JOYPOT_SPECIAL_ITME_LEVEL_ERROR,
		BUY_JOYPOT_SPECIAL_ITME_MONEY_ERROR,
		BUY_JOYPOT_SPECIAL_ITME_TYPE1_SEED_ERROR,
		BUY_JOYPOT_SPECIAL_ITME_TYPE234_CHARCODE_ERROR,
		BUY_JOYPOT_SPECIAL_ITME_FAIL,
	}

	public byte		AnsCode;
	public uint		ChangeCharCode;

	public ANS_BUY_JOYPOT_SPECIAL_ITEM(ref PACKET data)
	{
		// Fields are read in the order the answer carries them, with the byte AnsCode first and
		// then the uint ChangeCharCode.
		Initialize_ANS(ref data);
		GetData(ref AnsCode);
		GetData(ref ChangeCharCode);
		Release_ANS();
	}
}






//-------------------------------------------------------------------------------------------
// Character
//-------------------------------------------------------------------------------------------

public class REQ_UPDATE_JOYPOT_CREATE_CHAR : PACKET
{
	/// <summary>
	/// Page is an int here, while most other requests use a byte, so a different SetData overload
	/// and field width are used for it.
	/// </summary>
	public int		Page;
	public byte		Slot_Index;
	
	public REQ_UPDATE_JOYPOT_CREATE_CHAR()
	{
		ptcl	= (int)PROTOCOL.PRT_C2G_UPDATE_JOYPOT_CREATE_CHAR;
	}
	
	public void SendData(ref NetServer pNetMgr)
	{
		Initialize_REQ();
		SetData(ref Page);
		SetData(ref Slot_Index);
		Release_REQ(ref pNetMgr);
	}
}
public class ANS_UPDATE_JOYPOT_CREATE_CHAR : PACKET
{
	/// <summary>
	/// Values run from 0 for CREATE_CHAR_SUCCESS to 7 for CREATE_CHAR_SEEDCODE_ERROR, in
	/// declaration order.
	/// </summary>
	public enum Ret
	{
		CREATE_CHAR_SUCCESS,
		CREATE_CHAR_FAIL,
		CREATE_CHAR_WRONG,
		CREATE_CHAR_MAX,
		CREATE_CHAR_LEVLE_ERROR,
		CREATE_CHAR_SHORTAGE_MONEY,
		CREATE_CHAR_PAGE_ERROR,
		CREATE_CHAR_SEEDCODE_ERROR,
	}
	
	public byte		AnsCode;
	
	public ANS_UPDATE_JOYPOT_CREATE_CHAR(ref PACKET data)
	{
		Initialize_ANS(ref data);
		GetData(ref AnsCode);
		Release_ANS();
	}
}



//-------------------------------------------------------------------------------------------
// Seed
//-------------------------------------------------------------------------------------------

public class REQ_DEL_JOYPOT_SEED : PACKET
{
	public byte		Page;
	public byte		Index;
	
	public REQ_DEL_JOYPOT_SEED()
	{
		ptcl	= (int)PROTOCOL.PRT_C2G_DEL_JOYPOT_SEED;
	}
	
	public void SendData(ref NetServer pNetMgr)
	{
		Initialize_REQ();
		SetData(ref Page);
		SetData(ref Index);
		Release_REQ(ref pNetMgr);
	}
}

public class ANS_DEL_JOYPOT_SEED : PACKET
{
	public enum Ret
	{
		/// <summary>
		/// 0 means success. Values 1 to 3 are the failure codes, in declaration order.
		/// </summary>
		DEL_JOYPOT_SEED_SUCCESS,
		DEL_JOYPOT_SEED_PAGE_INDEX_ERROR,
		DEL_JOYPOT_SEED_SEED_ERROR,
		DEL_JOYPOT_SEED_FAIL,
	}
	
	public byte		AnsCode;
	
	public ANS_DEL_JOYPOT_SEED(ref PACKET data)
	{
		Initialize_ANS(ref data);
		GetData(ref AnsCode);
		Release_ANS();
	}
}



//-------------------------------------------------------------------------------------------
// Character
//-------------------------------------------------------------------------------------------

public class REQ_DEL_CHARACTER : PACKET
{
	public byte			Page;
	public byte			Index;
	public uint			DelCharacterCode;
	
	public REQ_DEL_CHARACTER()
	{
		ptcl			= (int)PROTOCOL.PRT_C2G_DEL_CHARACTER;
	}
	
	public void SendData(ref NetServer pNetMgr)
	{
		Initialize_REQ();
		SetData(ref Page);
		SetData(ref Index);
		// DelCharacterCode is sent after page and index, as a uint.
		SetData(ref DelCharacterCode);
		
		Release_REQ(ref pNetMgr);
	}
}

public class ANS_DEL_CHARACTER : PACKET
{
	public enum Ret
	{
		DEL_CHARACTER_SUCCESS,
		DEL_CHARACTER_PAGE_INDEX_ERROR,
		DEL_CHARACTER_NOT_FIND,
		DEL_CHARACTER_FAIL,
	}
	
	public byte		AnsCode;
	
	public ANS_DEL_CHARACTER(ref PACKET data)
	{
		Initialize_ANS(ref data);
		GetData(ref AnsCode);
		Release_ANS();
	}
}

public class REQ_SELECT_JOYPOT_INDEX : PACKET
{
	public byte		Page;
	public byte		Index;
	/// <summary>
	/// Select_Index is a uint, unlike the byte Page and Index before it.
	/// </summary>
	public uint		Select_Index;
	
	public REQ_SELECT_JOYPOT_INDEX()
	{
		ptcl = (int)PROTOCOL.PRT_C2G_SELECT_JOYPOT_INDEX;
	}
	
	public void SendData(ref NetServer pNetMgr)
	{
		Initialize_REQ();
		SetData(ref Page);
		SetData(ref Index);
		SetData(ref Select_Index);
		Release_REQ(ref pNetMgr);
	}
}
public class ANS_SELECT_JOYPOT_INDEX : PACKET
{

	/// <summary>
	/// Being private, these names cannot be used outside this class. By declaration order, 0 means
	/// success and 1 means fail.
	/// </summary>
	private enum eAnsCode
	{
		SELECT_JOYPOT_INDEX_SUCCESS,
		SELECT_JOYPOT_INDEX_FAIL,
	}
	
	public byte		AnsCode;
	
	public ANS_SELECT_JOYPOT_INDEX(ref PACKET data)
	{
		Initialize_ANS(ref data);
		GetData(ref AnsCode);
		Release_ANS();
	}
}




//-------------------------------------------------------------------------------------------
// REPRESENTATIVE_JOYPOT
//-------------------------------------------------------------------------------------------

public class REQ_REPRESENTATIVE_JOYPOT : PACKET
{
	/// <summary>
	/// These values, 0 for joypot and 1 for character, are meant for the byte Representative_Type
	/// sent first.
	/// </summary>
	public enum eRepresentativeType
	{
		REPRESENTATIVE_JOYPOT_JOYPOT,
		REPRESENTATIVE_JOYPOT_CHARTER,
	}
	
	//Cient to Server
	public byte		Representative_Type;
	public uint		JoypotCode;
	public uint		PotCode;
	public uint		SeedLevel;
	public uint		SeedState;
	
	public REQ_REPRESENTATIVE_JOYPOT()
	{
		ptcl = (int)PROTOCOL.PRT_C2G_REPRESENTATIVE_JOYPOT;
	}
	
	public void SendData(ref NetServer pNetMgr)
	{
		Initialize_REQ();
		// The type byte is followed by four uints, in this order.
		SetData(ref Representative_Type);
		SetData(ref JoypotCode);
		SetData(ref PotCode);
		SetData(ref SeedLevel);
		SetData(ref SeedState);
		Release_REQ(ref pNetMgr);
	}
}
public class ANS_REPRESENTATIVE_JOYPOT : PACKET
{
	public enum eAnsCode
	{
		REPRESENTATIVE_JOYPOT_SUCCESS,
		REPRESENTATIVE_JOYPOT_FAIL,
		
	}
	
	//Server to Client
	public byte		AnsCode;

	public ANS_REPRESENTATIVE_JOYPOT(ref PACKET data)
	{
		Initialize_ANS(ref data);
		GetData(ref AnsCode);
		Release_ANS();
	}
}




//-------------------------------------------------------------------------------------------
// GIFT
//-------------------------------------------------------------------------------------------
public class REQ_MY_SEND_JOYPOT_GIFT : PACKET
{
	//Cient to Server
	public byte		JoypotPage;
	/// <summary>
	/// The page and slot are bytes, while GiftIndex and GiftCode are uints.
	/// </summary>
	public byte		JoypotSlotIndex;
	public uint		GiftIndex;
	public uint		GiftCode;

	public REQ_MY_SEND_JOYPOT_GIFT()
	{
		ptcl = (int)PROTOCOL.PRT_C2G_MY_SEND_JOYPOT_GIFT;
	}
	public void SendData(ref NetServer pNetMgr)
	{
		Initialize_REQ();
		SetData(ref JoypotPage);
		SetData(ref JoypotSlotIndex);
		SetData(ref GiftIndex);
		SetData(ref GiftCode);
		Release_REQ(ref pNetMgr);
	}
}



/// <summary>
/// This packet can be both read from a received PACKET and sent. The nickname is a string with a
/// fixed length of 32, followed by an Int64 member number and a uint gift code.
/// </summary>
public class EVENT_SEND_CHAR_GIFT : PACKET
{
	public string GiftNickName;
	public System.Int64 GiftMemberNo;
	public uint GiftCode;
	
	public EVENT_SEND_CHAR_GIFT()
	{
		ptcl = (int)PROTOCOL.PRT_G2C_EVENT_SEND_CHAR_GIFT;
	}
	public EVENT_SEND_CHAR_GIFT(ref PACKET data)
	{
		Initialize_ANS(ref data);
		// The same length 32 is passed for the string in GetData and SetData, so both directions
		// agree on the field width.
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




//-------------------------------------------------------------------------------------------
// GIFT_CODE
//-------------------------------------------------------------------------------------------

public class REQ_DEL_JOYPOT_GIFTCODE : PACKET
{
	/// <summary>
	/// JoypotPage is an int here, while REQ_MY_SEND_JOYPOT_GIFT sends its page as a byte.
	/// </summary>
	public int		JoypotPage;
	public byte		Slot_Index;
	
	public uint		GiftCode;
	
	public uint		CharCode;

	public REQ_DEL_JOYPOT_GIFTCODE()
	{
		ptcl	= (int)PROTOCOL.PRT_C2G_DEL_JOYPOT_GIFTCODE;
	}
	
	public void SendData(ref NetServer pNetMgr)
	{
		Initialize_REQ();
		SetData(ref JoypotPage);
		SetData(ref Slot_Index);
		SetData(ref GiftCode);
		SetData(ref CharCode);
		Release_REQ(ref pNetMgr);
	}
}


//-------------------------------------------------------------------------------------------
// JOYPOT STATE
//-------------------------------------------------------------------------------------------
public class REQ_SET_USER_JOYPOT_CARE_END_DATE_INFO : PACKET
{
	//CLIENT TO SERVER
	public System.Int64 CareEndDate;
	public REQ_SET_USER_JOYPOT_CARE_END_DATE_INFO()
	{
		ptcl	= (int)PROTOCOL.PRT_C2G_SET_USER_JOYPOT_CARE_END_DATE;
	}
	public void SendData(ref NetServer pNetMgr)
	{
		Initialize_REQ();
		// The care end date is the packet's only field and is sent as an Int64.
		SetData(ref CareEndDate);
		Release_REQ(ref pNetMgr);
	}
}
public class ANS_SET_USER_JOYPOT_CARE_END_DATE_INFO : PACKET
{
	private enum eAnsCode
	{
		SET_USER_JOYPOT_CARE_END_DATE_INFO_SUCESS,
		SET_USER_JOYPOT_CARE_END_DATE_INFO_FAIL,
	}
	//SERVER TO CLIENT
	public byte		AnsCode;
	
	public ANS_SET_USER_JOYPOT_CARE_END_DATE_INFO(ref PACKET data)
	{
		Initialize_ANS(ref data);
		GetData(ref AnsCode);
		Release_ANS();
	}
}

public class REQ_UPDATE_JOYPOT_STATE : PACKET
{
	//CLIENT TO SERVER
	public int		Page;
	public byte		Slot_Index;
	
	public enum_JoyPotState	JoypotState;
	public System.Int64		CareStartTime;
	
	public REQ_UPDATE_JOYPOT_STATE()
	{
		ptcl	= (int)PROTOCOL.PRT_C2G_UPDATE_JOYPOT_STATE;
	}
	public void SendData(ref NetServer pNetMgr)
	{
		Initialize_REQ();
		SetData(ref Page);
		SetData(ref Slot_Index);
		// SetData takes its argument by ref, and a cast expression cannot be passed by ref. The
		// enum is therefore copied into a local int, which also sends it at int width.
		int nJoypotState = (int)JoypotState;
		SetData(ref nJoypotState);
		SetData(ref CareStartTime);
		Release_REQ(ref pNetMgr);
	}
}
public class ANS_UPDATE_JOYPOT_STATE : PACKET
{
	public enum Ret
	{
		JOYPOT_STATE_UPDATE_SUCCESS,
		JOYPOT_STATE_UPDATE_NOTCHAGE,
		JOYPOT_STATE_UPDATE_ERROR,
		JOYPOT_STATE_UPDATE_SHORTAGE_MONEY,
		JOYPOT_STATE_UPDATE_FAIL,
	}
	
	/// <summary>
	/// Values 0 and 1, used to interpret the byte IsDecreaseCoin.
	/// </summary>
	public enum eBool
	{
		DecreaseCoin_FALSE,
		DecreaseCoin_TRUE,
	}
	//SERVER TO CLIENT
	public byte AnsCode;
	
	public uint JoyPotSeedCode;
	public long Coin;
	public byte IsDecreaseCoin; // use eBool
	public ANS_UPDATE_JOYPOT_STATE(ref PACKET data)
	{
		Initialize_ANS(ref data);
		// The read order is byte code, uint seed code, long Coin, then byte flag.
		GetData(ref AnsCode);
		GetData(ref JoyPotSeedCode);
		GetData(ref Coin);
		GetData(ref IsDecreaseCoin);
		Release_ANS();
	}
}


//-------------------------------------------------------------------------------------------
// JOYPOT EXP
//-------------------------------------------------------------------------------------------

public class REQ_UPDATE_JOYPOT_EXP : PACKET
{
	//CLIENT TO SERVER
	public int		Page;
	public byte		Slot_Index;

	/// <summary>
	/// IsLevelUp follows the private eStateLevelUP values: 0 for no level-up and 1 for level-up.
	/// </summary>
	public byte		IsLevelUp;
	public byte		Level;
	public byte		Exp;
	public System.Int64		ExpTime;
	
	public REQ_UPDATE_JOYPOT_EXP()
	{
		ptcl	= (int)PROTOCOL.PRT_C2G_UPDATE_JOYPOT_EXP;
	}
	public void SendData(ref NetServer pNetMgr)
	{
		Initialize_REQ();
		SetData(ref Page);
		SetData(ref Slot_Index);
		SetData(ref IsLevelUp);
		SetData(ref Level);
		SetData(ref Exp);
		SetData(ref ExpTime);
		Release_REQ(ref pNetMgr);
	}
	private enum eStateLevelUP
	{
		JOYPOT_STATE_UPDATE_NONE_LEVELUP,
		JOYPOT_STATE_UPDATE_LEVELUP,
		
	}
}
public class ANS_UPDATE_JOYPOT_EXP : PACKET
{
	private enum Ret
	{
		JOYPOT_UPDATE_EXP_SUCCESS,
		JOYPOT_UPDATE_EXP_FAIL,
		JOYPOT_UPDATE_LEVEL_ERROR,
		JOYPOT_UPDATE_EXP_ERROR,
	}
	//SERVER TO CLIENT
	public byte AnsCode;
	
	public ANS_UPDATE_JOYPOT_EXP(ref PACKET data)
	{
		Initialize_ANS(ref data);
		GetData(ref AnsCode);
		Release_ANS();
	}
}

//자식들이 상속 받을 Obj



public class JoyObj
{	
	/// <summary>
	/// mObj is the main model and mEffect the alarm effect. mParent is recorded by Create and by
	/// InitSeedPot, and SetAlarm uses it later.
	/// </summary>
	public GameObject mObj = null;
	public GameObject mEffect = null;
	
	public Transform	mParent = null;
	
	/// <summary>
	/// The base versions do nothing. JoyObjChar overrides Init, and JoyObjSeedPot overrides both
	/// InitSeedPot forms.
	/// </summary>
	public virtual void Init( int nCode, Transform cParent )
	{
	}	
	public virtual void InitSeedPot( MySeed cData, MyPot cPot, Transform cParent )
	{
	}	
	public virtual void InitSeedPot( int nSeed, int nPot, int nSeedLevel, MySeed.STATE eState, Transform cParent )
	{
	}
	public virtual void Release()
	{
		G5_OneLobby.inst.DestroyObj( mEffect );
		G5_OneLobby.inst.DestroyObj( mObj );
	}	
	/// <summary>
	/// Every model is placed at z -0.3 under the parent and turned 180 degrees on Y. The parent is
	/// stored so later effects and seed swaps attach to the same place.
	/// </summary>
	protected virtual void Create( string strResPath, Transform cParent )
	{
		mObj 				= G5_OneLobby.inst.CreateObj(strResPath, cParent, new Vector3(0, 0, -0.3f));
		mObj.transform.localEulerAngles = new Vector3(0, 180, 0);
		mParent			= cParent;
	}

	public void SetAlarm( bool b, JoyAlarm.EVENT _Event )
	{
		// Any existing effect is destroyed first. Calling with false therefore clears the alarm,
		// and calling with true replaces it.
		G5_OneLobby.inst.DestroyObj( mEffect );
		if( b == true )
		{
			Quaternion	q	= mParent.transform.localRotation;
			// This assigns the quaternion's y component directly. It is not an Euler angle in
			// degrees.
			q.y				= 180f;
			Vector3		v	= new Vector3( 0.3f, 1.5f, -1.0f );
			// Only MAXLEVEL, LACK and GIFT create an effect. For any other event nothing new is
			// created, and the null check below skips positioning.
			switch( _Event )
			{
				case JoyAlarm.EVENT.MAXLEVEL:	mEffect = G5_OneLobby.inst.CreateObj( "joypot_effect/jp_effect_lifeup", mParent );	break;
				case JoyAlarm.EVENT.LACK:		mEffect = G5_OneLobby.inst.CreateObj( "joypot_effect/jp_effect_careme", mParent );	break;
				case JoyAlarm.EVENT.GIFT:		mEffect = G5_OneLobby.inst.CreateObj( "joypot_effect/jp_effect_gift", mParent );	break;
			}

			if( mEffect != null )
			{
				mEffect.transform.localRotation		= q;
				mEffect.transform.localPosition		= v;
			}
		}
	}
	
	public void SetAni( int nIndex )
	{
		// Only direct children of mObj receive the animation index; deeper descendants are not
		// visited.
		for( int i = 0; i < mObj.transform.GetChildCount(); ++i )
		{
			TpUtil.SetJoyAniIndex( mObj.transform.GetChild(i).gameObject, nIndex );
		}
	}







	
	/// <summary>
	/// Null data yields a character object built with code 0. A Char type yields JoyObjChar and a
	/// Seed type yields JoyObjSeedPot. Any other type returns null. cPot is used only for seeds.
	/// </summary>
	public static JoyObj CreateObj( IMyJoy cData, MyPot cPot, Transform cParent )
	{
		JoyObj	pNewObj = null;
		if( cData == null )
		{
			pNewObj = new JoyObjChar();
			pNewObj.Init( 0, cParent );
		}
		else
		{
			if( cData.GetJoyType() == IMyJoy.Type.Char )
			{
				pNewObj = new JoyObjChar();
				pNewObj.Init( cData.mCode, cParent );
			}
			else if( cData.GetJoyType() == IMyJoy.Type.Seed )
			{
				pNewObj = new JoyObjSeedPot();
				// The cast relies on every IMyJoy reporting Type.Seed being a MySeed.
				pNewObj.InitSeedPot( (MySeed)cData, cPot, cParent );
			}
		}
		return pNewObj;
	}
}




public class JoyObjChar : JoyObj
{
	public enum Ani { Normal, Win, Lose };

	public GameObject ObjChar = null;

	public JoyObjChar()
	{
	}
	
	public override void Init( int nCode, Transform cParent )
	{
		// Releasing first lets Init be called again on the same instance without leaving the old
		// model in the scene.
		Release();
		
		// Codes that DataManager does not accept as joy characters, including 0, use the generic
		// prefab. Otherwise the index is the code minus 10000000, so 10000003 loads
		// smart_Cha3_ani.
		if( DataManager.IsJoyCharacter( nCode ) == false )
		{
			Create( "popo_charic/smart_cha_prb/smart_Cha_ani",  cParent );
		}
		else
		{
			int nIndex = nCode - 10000000;
			string strResPath = "popo_charic/smart_cha_prb/smart_Cha" +nIndex+"_ani";

			Create( strResPath,  cParent );
		}
		SetAni( (int)Ani.Normal );
	}
}




public class JoyObjSeedPot : JoyObj
{
	public enum Ani { Normal, Win, Lose, Care, Lack };

	/// <summary>
	/// Holds the level from the last ChangeSeed call.
	/// </summary>
	int				mSeedLevel		= 0;
	public GameObject mPot = null;
	
	public JoyObjSeedPot()
	{
	}
	public override void Release()
	{
		// The base release removes the effect and seed model. The pot is a separate object and
		// needs its own destroy.
		base.Release();
		ReleasePot();
	}
	void ReleasePot()
	{
		G5_OneLobby.inst.DestroyObj( mPot );
	}


	public void ChangeSeed( MySeed cData )
	{
		mSeedLevel		= cData.mLevel;
		G5_OneLobby.inst.DestroyObj( mObj );
		if( cData != null )
		{
			int nCode = cData.mCode;
			int nIndex = nCode - 60000000;
			// Here the level in the path comes from GetShowLevel, not mSeedLevel. A seed code of
			// 60000012 with show level 2 loads smart_seed12_ani_2.
			Create( "popo_charic/smart_seed_prb/smart_seed" + nIndex + "_ani_" + (cData).GetShowLevel(), mParent );
		}
	}


	public void ChangeSeed( int nSeed, int nSeedLevel )
	{
		//구형 버전 Seed Index 보정.
		mSeedLevel		= (nSeedLevel == 4) ? nSeedLevel-1 : nSeedLevel;

		G5_OneLobby.inst.DestroyObj( mObj );

		int nIndex= 0;
		// A seed code unknown to DataManager falls back to index 0, giving smart_seed0_ani_ plus
		// the level.
		if( DataManager.HasSeedData( nSeed ) )
		{
			nIndex = nSeed - 60000000;
		}
		Create( "popo_charic/smart_seed_prb/smart_seed" + nIndex + "_ani_" + mSeedLevel, mParent );		
	}

	public void ChangePot( int nPotCode )
	{
		ReleasePot();

		int nIndex = 0;

		// The pot index is the code minus 60100000, so 60100005 loads smart_pot5_ani. An unknown
		// code uses index 0. The pot gets the same offset and rotation as Create but is kept apart
		// from mObj.
		if( DataManager.HasPotData( nPotCode ) )
		{
			nIndex = nPotCode - 60100000;
		}
		mPot = G5_OneLobby.inst.CreateObj("popo_charic/smart_pot_prb/smart_pot" + nIndex + "_ani", mParent, new Vector3(0, 0, -0.3f));
		mPot.transform.localEulerAngles = new Vector3(0, 180, 0);
	}




	public override void InitSeedPot( int nSeed, int nPot, int nSeedLevel, MySeed.STATE eState, Transform cParent )
	{
		Release();
		// mParent must be set before ChangeSeed, because ChangeSeed passes mParent to Create.
		mParent	= cParent;
		ChangeSeed( nSeed, nSeedLevel );
		ChangePot( nPot );
		// SetAni touches only the seed model. States other than NORMAL, MAXLEVEL and LACK leave
		// the prefab's own animation unchanged.
		switch( eState )
		{
			case MySeed.STATE.NORMAL:
			case MySeed.STATE.MAXLEVEL:		SetAni( (int)Ani.Normal );	break;
			case MySeed.STATE.LACK:			SetAni( (int)Ani.Lack );	break;
		}
	}

	public override void InitSeedPot( MySeed cData, MyPot cPot, Transform cParent )
	{
		Release();
		mParent	= cParent;
		ChangeSeed( cData );
		// The pot code comes from cPot.mData, so cPot and its data must be present.
		ChangePot( cPot.mData.mCode );
		switch( cData.mState )
		{
			case MySeed.STATE.NORMAL:
			case MySeed.STATE.MAXLEVEL:		SetAni( (int)Ani.Normal );	break;
			case MySeed.STATE.LACK:			SetAni( (int)Ani.Lack );	break;
		}
	}
}


//Enemy
public class JoyObj_Enemy
{
	/// <summary>
	/// Codes and level are stored by Initialize, and the scene object is built only by Refresh.
	/// </summary>
	JoyObj		mEnemyJoy;

	public uint			m_PotCode;
	public uint			m_JoypotCode;
	GameObject			m_Parent;
	
	public	uint		m_JoypotLevel;


	public void Initialize (uint _PotCode, uint _JoypotCode,uint _JoypotLevel , string _Parent)
	{
		m_PotCode		= _PotCode;
		m_JoypotCode	= _JoypotCode;
		m_JoypotLevel	= _JoypotLevel;
		// GameObject.Find returns null when no active object has that name, and Refresh needs a
		// found parent.
		m_Parent		= GameObject.Find(_Parent);

	}

	public void Refresh()
	{
		// Checks run in order: a joy character first, then a known seed drawn in NORMAL state.
		// Anything else falls back to a character, which Init then draws with the generic prefab.
		if( DataManager.IsJoyCharacter( (int)m_JoypotCode ) == true )
		{
			mEnemyJoy = new JoyObjChar();
			mEnemyJoy.Init( (int)m_JoypotCode, m_Parent.transform );
		}
		else if( DataManager.HasSeedData( (int)m_JoypotCode ) == true )
		{
			mEnemyJoy = new JoyObjSeedPot();
			mEnemyJoy.InitSeedPot( (int)m_JoypotCode, (int)m_PotCode, (int)m_JoypotLevel, MySeed.STATE.NORMAL, m_Parent.transform );
		}
		else
		{
			mEnemyJoy = new JoyObjChar();
			mEnemyJoy.Init( (int)m_JoypotCode, m_Parent.transform );
		}

	}

	public void SetJoyPotSmile(bool _b)
	{
		if( _b == true )
		{
			// The JoyObjChar.Ani values are also used on seed pots. Normal, Win and Lose are 0, 1
			// and 2 in both Ani enums, so the indices match.
			if( GlobalMyInfo.m_IsMultiWin_Enemy == true )
				mEnemyJoy.SetAni( (int)JoyObjChar.Ani.Win );			
			else
				mEnemyJoy.SetAni( (int)JoyObjChar.Ani.Lose );
		}
		else
		{
			mEnemyJoy.SetAni( (int)JoyObjChar.Ani.Normal );
		}
	}



	public void Release()
	{
		// The null check and reset make Release safe to call more than once and before Refresh.
		if( mEnemyJoy != null )
		{
			mEnemyJoy.Release();
			mEnemyJoy = null;
		}
	}



}
