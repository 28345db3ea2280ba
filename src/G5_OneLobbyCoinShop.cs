/*
 * Runs a gift card shop whose purchases go through the in-app store before reaching the game
 * server. Start builds eight item slots from DataManager's coin shop list. Tapping a slot fills
 * the detail popup; buying, or choosing a gift friend, starts a store purchase behind a waiting
 * overlay. OnItemBuyIOS receives the store result and calls SendBuyItem, which sends either a buy
 * request or a gift event. Server answers arrive through NetworkUpdate, after which Update
 * animates the progress bar and shows the bonus popup. mState links these steps, and a 30 second
 * timeout resets it while the store is pending.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class G5_OneLobbyCoinShop : G5_OneLobbyBase
{
	public G5_OneLobbyCoinShop() : base()
	{
	}

	public override void Start()
	{
		G5_ItemShop.Release (false);
		m_ChoiceItemIndex = 0;
		mBar = GameObject.Find("G5_coin_ui_prog_lotto").GetComponent<UIProgressBar>();
		mBar.Value = 1f;

		mPopup = GameObject.Find("G5_coin_ui_dia_popup");
		mItemInfo = GameObject.Find("G5_coin_txt_data").GetComponent<SpriteText>();
		mBonusText = GameObject.Find("G5_coin_ui_txt_lottoCoin").GetComponent<SpriteText>();
		mBonusText.Text = StringMgr.GetName(70000100);

		// mItemCodes must hold at least ItemPerPage codes; its first code is the base for
		// description string codes.
		DataManager.CollectCoinShopItems(mItemCodes);

		int baseItemCode = mItemCodes[0];
		int baseDescCode = 70000252;
		for (int i = 0; i < ItemPerPage; ++i)
		{
			mItemObjs[i] = G5_OneLobby.inst.CreateObj("UI_data/prefab/itemshop/itemshop_"+(40000006+i) , "G5_coin_ui_sta_cupon"+i , new Vector3(0.0f , 0.3f , -0.3f));
			UIButton btn = mItemObjs[i].GetComponent<UIButton>();
			btn.scriptWithMethodToInvoke = G5_OneLobby.inst;
			// A tap calls the lobby method named OnCoinShopDown followed by the slot number.
			btn.methodToInvoke = "OnCoinShopDown" + i;
			SpriteText txt = GameObject.Find("G5_coin_ui_txt_cupon" + i).GetComponent<SpriteText>();
			// The description string code sits as far from 70000252 as the item code sits from the
			// first item. With a first code of X, an item coded X+3 reads string 70000255.
			int descCode = baseDescCode + (mItemCodes[i] - baseItemCode);

			ST<Util>.inst().Log("DescCode "+descCode);
			txt.Text = StringMgr.GetName(mItemCodes[i])+"\n"+StringMgr.GetName(descCode);
		}

		mPopup.SetActiveRecursively(false);
	}

	public override void Clear()
	{
		// Drops the lobby flag that OnClosePopupBuy raises.
		G5_OneLobby.inst.m_IsBuyingAtCoinShop = false;
		for (int i = 0; i < ItemPerPage; ++i)
		{
			G5_OneLobby.inst.DestroyObj(mItemObjs[i]);
		}

		if ( mWaiting != null ) G5_OneLobby.inst.DestroyObj(mWaiting);
		G5_OneLobby.inst.DestroyObj(mPopup);

		mItemCodes= null;
		mGiftFriend = null;
		mItemInfo = null;
		mBonusText = null;
	}

	void CheckBuyingPeriod()
	{
		// Counts time only while the store purchase is pending. Past kBuyingTimeout (30 s), it
		// hides the popup and overlay, returns to None and shows an error popup.
		mBuyingPeriod += Time.deltaTime;
		if (mBuyingPeriod > kBuyingTimeout)
		{
			mBuyingPeriod = 0f;
			mState = State.None;
			mPopup.SetActiveRecursively(false);
			mWaiting.SetActiveRecursively(false);

			GlobalPopup.Popup(70000195);
		}
	}

	public override void Update()
	{
		if (mState == State.Progress)
		{
			// mProgPeriod is set to kProgTimeout (1 s) in OnClosePopupBuy and only drains in
			// Progress, so the bar empties over one second.
			mProgPeriod -= Time.deltaTime;
			
			if (mProgPeriod >= 0f)
			{
				mBar.Value = mProgPeriod;				
			}
			else
			{
				mBar.Value = 0f;
				// Half a second after the bar empties, 1.5 s after Progress began, the bonus popup
				// appears and the state moves to Congra.
				if (mProgPeriod <= -0.5f)
				{
					mState = State.Congra;
					string srt = string.Format(StringMgr.GetDesc(70000044));
					srt += StringMgr.GetName(70000100) + "\n";
					srt += mBonusCoin;
					srt += StringMgr.GetDesc(70000008);
					GlobalPopup.Popup(srt);
				}
			}
		}
		else if (mState == State.WaitingItunes || mState == State.BuyingItem)
		{
			CheckBuyingPeriod();
		}
		else if (mState == State.Congra)
		{
			// Congra holds until the player closes the global popup.
			if (!GlobalPopup.IsVisible())
			{
				mPopup.SetActiveRecursively(false);
				mState = State.None;
			}
		}
	}

	public void G5_coin_ui_bt_end()
	{
		mPopup.SetActiveRecursively(false);
	}

////////////////////////////// NETWORK UPDATE BEGIN ////////////////////////////

	public void Set_ANS_BUY_JUNGLE_COIN_GIFTCARD_ITEM( ref PACKET _ReceivedPacket )
	{			
		ANS_BUY_JUNGLE_COIN_GIFTCARD_ITEM ansPacket = new ANS_BUY_JUNGLE_COIN_GIFTCARD_ITEM(ref _ReceivedPacket);

		ST<Util>.inst().Log("ANS_BUY_JUNGLE_COIN_GIFTCARD_ITEM AnsCode : " + (ANS_BUY_JUNGLE_COIN_GIFTCARD_ITEM.eAnsCode)ansPacket.AnsCode +",Bonus Coin :"+ansPacket.BonusCoin);

		// Every answer first hides the popup and overlay and sets None; codes not handled below
		// end there.
		Close_n_SetState_None();

		if (ansPacket.AnsCode == (int)ANS_BUY_JUNGLE_COIN_GIFTCARD_ITEM.eAnsCode.BUY_JUNGLE_COIN_GIFTCARD_SUCCESS )
		{

			mBonusCoin = (int)ansPacket.BonusCoin;
			mBonusText.Text = string.Format("{0} {1}{2}"
			                                , StringMgr.GetName(70000100)
			                                , mBonusCoin
			                                , StringMgr.GetDesc(70000008));


			// Progress starts the bar animation in Update; the following request refreshes the
			// coin balance.
			mState = State.Progress;

			ST<G5_NetMgr>.inst().SendREQ_JUNGLE_COIN_INFO();

		}
		else if ( ansPacket.AnsCode == (int)ANS_BUY_JUNGLE_COIN_GIFTCARD_ITEM.eAnsCode.INVALID_TICKET )
		{

			mState = State.None;
			mPopup.SetActiveRecursively(false);
			GlobalPopup.Popup(70000151);
		}
		else if (ansPacket.AnsCode == (int)ANS_BUY_JUNGLE_COIN_GIFTCARD_ITEM.eAnsCode.CANCEL)
		{

			mState = State.None;
			mPopup.SetActiveRecursively(false);
		}

		ST<Util>.inst().Log("ANS_BUY_JUNGLE_COIN_GIFTCARD_ITEM END  !!!!");
	}

	void Set_ANS_BUY_JUNGLE_CASH_GIFTCARD_ITEM( ref PACKET _ReceivedPacket )
	{
		ANS_BUY_JUNGLE_CASH_GIFTCARD_ITEM ansPacket = new ANS_BUY_JUNGLE_CASH_GIFTCARD_ITEM(ref _ReceivedPacket);
		
		ST<Util>.inst().Log("ANS_BUY_JUNGLE_CASH_GIFTCARD_ITEM AnsCode : " + (ANS_BUY_JUNGLE_CASH_GIFTCARD_ITEM.eAnsCode)ansPacket.AnsCode);
	
		
		Close_n_SetState_None();
		
		if (ansPacket.AnsCode == (int)ANS_BUY_JUNGLE_CASH_GIFTCARD_ITEM.eAnsCode.BUY_JUNGLE_CASH_GIFTCARD_SUCCESS )
		{
			// A cash card skips the bar and goes straight to Congra with its popup.
			mState = State.Congra;
			mBonusCoin = (int)ansPacket.BonusCoin;
			GlobalPopup.Popup(70000044);
			
			ST<G5_NetMgr>.inst().SendREQ_JUNGLE_CASH_INFO();
		}
		else if ( ansPacket.AnsCode == (int)ANS_BUY_JUNGLE_CASH_GIFTCARD_ITEM.eAnsCode.INVALID_TICKET )
		{
			mState = State.None;
			mPopup.SetActiveRecursively(false);
			GlobalPopup.Popup(70000151);
		}
		else if (ansPacket.AnsCode == (int)ANS_BUY_JUNGLE_CASH_GIFTCARD_ITEM.eAnsCode.CANCEL)
		{
			mState = State.None;
			mPopup.SetActiveRecursively(false);
		}
		
		ST<Util>.inst().Log("ANS_BUY_JUNGLE_CASH_GIFTCARD_ITEM END !!!");	
	}

	public override void NetworkUpdate( ref PACKET _ReceivedPacket )
	{
		ushort pktID = _ReceivedPacket.GetPtcl();
		
		// Other packet IDs are ignored.
		switch (pktID)
		{
			//jungle
			case PTCL.ANS_BUY_JUNGLE_COIN_GIFTCARD_ITEM:	Set_ANS_BUY_JUNGLE_COIN_GIFTCARD_ITEM(ref _ReceivedPacket);	return;
			case PTCL.ANS_BUY_JUNGLE_CASH_GIFTCARD_ITEM:	Set_ANS_BUY_JUNGLE_CASH_GIFTCARD_ITEM(ref _ReceivedPacket);		return;
		}
	}

////////////////////////////// NETWORK UPDATE END ////////////////////////////

	public void OnCoinShop_MaxCheck(int _Index)
	{
		m_ChoiceItemIndex = _Index;

		int itemCode = mItemCodes[_Index];
		ItemData item = DataManager.GetItemData(itemCode);

		// Coin and cash cards check the resulting balance against 999999. Going over asks first,
		// and CallBack_AnywayBuy continues only on yes; other item types do nothing.
		if(item.mType == ItemData.Type.CoinGiftCard)
		{
			if(GlobalMyInfo.m_nCoin + item.mValue > 999999)
			{
				GlobalPopup.Popup(70000236, ePopupStyle._YesNo,CallBack_AnywayBuy);
				return;
			}
			else
			{
				OnCoinShopDown(m_ChoiceItemIndex);
			}
		}
		else if(item.mType == ItemData.Type.CashGiftCard)
		{
			if(GlobalMyInfo.m_nCash + item.mValue > 999999)
			{
				GlobalPopup.Popup(70000236, ePopupStyle._YesNo,CallBack_AnywayBuy);
				return;
			}
			else
			{
				OnCoinShopDown(m_ChoiceItemIndex);
			}
		}
		else
		{
		}
	}

	void CallBack_AnywayBuy(bool _Ok)
	{
		if(_Ok)
		{
			OnCoinShopDown(m_ChoiceItemIndex);
		}
	}

	public void OnCoinShopDown(int _selectedSlot)
	{
		// Slot taps are ignored while offline or while another purchase step is running.
		if ( !ST<G5_NetMgr>.inst().IsConnectGameServer() ) return;

		if (mState != State.None) return;
		
		// shop
		int itemCode = mItemCodes[_selectedSlot];
		ST<Util>.inst().Log("OnCoinShopDown : " + _selectedSlot + ", itemCode :" + itemCode);
		
		mBar.Value = 1f;
		mPopup.SetActiveRecursively(true);
		
		// mCurSlot decides what G5_coin_ui_bt_buy and OnClosePopupBuy buy.
		mCurSlot = _selectedSlot;
		
		int baseItemCode = mItemCodes[0];
		int baseDescCode = 70000252;
		// Same offset scheme as in Start.
		int descCode = baseDescCode + (itemCode - baseItemCode);
		string desc2 = string.Format(StringMgr.GetDesc(itemCode), StringMgr.GetName(itemCode), StringMgr.GetName(descCode));
		string desc = string.Format(StringMgr.GetDesc(70000072), StringMgr.GetName(itemCode), desc2);
		ST<Util>.inst().Log(desc);
		mItemInfo.Text = desc;
	}

	public void G5_coin_ui_bt_buy()
	{
		if ( G5_OneLobby.inst.IsPopup_by3GCheck() ) return;
		
		if (ST<G5_NetMgr>.inst().IsConnectGameServer())
		{
			mGiftFriend = null;
			
			ItemData item = DataManager.GetItemData(mItemCodes[mCurSlot]);
			int iNeed = TpUtil.max(item.mCoin,item.mCash);
			string sKind = (item.mCoin != 0?StringMgr.GetDesc(70000008):StringMgr.GetDesc(70000009));

			string text = string.Format(StringMgr.GetDesc(70000043), StringMgr.GetName(mItemCodes[mCurSlot]), iNeed, sKind);
			// OnClosePopupBuy already enters WaitingItunes; the lines after it also restart the
			// timeout clock.
			OnClosePopupBuy(true);

			mState = State.WaitingItunes;
			mBuyingPeriod = 0f;
		}
	}
	
	public void G5_coin_ui_bt_gift()
	{
		if ( G5_OneLobby.inst.IsPopup_by3GCheck() ) return;
		
		mGiftFriend = null;
		ST<FriendList>.inst().Show(OnShareGiftFriendDown);	
	}
	
	public void OnShareGiftFriendDown(FriendInfo SelFriend)
	{	
		ST<Util>.inst().Log("OnShareGiftFriendDown : " + SelFriend.MemberNo + ",name : " + SelFriend.Name);
		
		if ( G5_OneLobby.inst.IsPopup_by3GCheck() ) return;
		
		// With mGiftFriend set, SendBuyItem later sends a gift event instead of a buy request.
		mGiftFriend = SelFriend;

		OnClosePopupBuy(true);
	}
	
	public void OnClosePopupBuy(bool bRet)
	{
		if (bRet)
		{
			G5_OneLobby.inst.m_IsBuyingAtCoinShop = true;

			// The overlay is created on first use and reused afterwards.
			if(mWaiting == null)
			{
				mWaiting = G5_OneLobby.inst.CreateObj("UI_data/prefab/G5_wattting_alpha", "UIpanalmgr" , new Vector3(0.0f , 0.0f , 2.0f));
				mWaiting.transform.localEulerAngles = new Vector3(0.0f , 180.0f , 0.0f);
			}

			mWaiting.SetActiveRecursively(true);

			ItemData item = DataManager.GetItemData(mItemCodes[mCurSlot]);

			mBonusCoin = 0;
			mObtainedReward = 0;
			// Resets the bar timer so the next Progress phase starts full.
			mProgPeriod = kProgTimeout;
      mState = State.WaitingItunes;

	  // The store product id is the item code prefixed with "jb"; the result arrives in
	  // OnItemBuyIOS.
	  RRInappBillingPluginKit.BuyProduct("jb"+item.mCode);
		}
		else
		{
			mState = State.None;
			mPopup.SetActiveRecursively(false);
		}
	}
	
	void SendBuyItem(int _ItemCode)
	{
		ST<Util>.inst().Log("SendBuyItem  ItemCode : " + _ItemCode);
		
		uint itemCode = (uint)_ItemCode;
		ItemData item = DataManager.GetItemData(_ItemCode);

		mObtainedReward = item.mValue;

		// Without a gift friend, the state returns to None here, which stops the timeout; the
		// server's answer comes through NetworkUpdate.
		if ( mGiftFriend== null)
		{
			mBuyingPeriod = 0f;
			mState = State.None;

			if(item.mType == ItemData.Type.CoinGiftCard)
			{
				ST<G5_NetMgr>.inst().SendREQ_BUY_JUNGLE_COIN_GIFTCARD_ITEM(itemCode);
			}
			else if(item.mType == ItemData.Type.CashGiftCard)
			{
				ST<G5_NetMgr>.inst().SendREQ_BUY_JUNGLE_CASH_GIFTCARD_ITEM(itemCode);
			}
			else
			{
				GlobalPopup.Popup("Try to Buy Invalid Item Type : item.mType:"+(int)item.mType);
			}

		}
		else
		{
			EVENT_SEND_GIFT packet = new EVENT_SEND_GIFT();
			packet.GiftNickName = mGiftFriend.Name;
			packet.GiftMemberNo	= mGiftFriend.MemberNo;
			packet.GiftCode	= (uint)item.mCode;
			ST<G5_NetMgr>.inst().SendEVENT_SEND_GIFT(packet);

			GlobalPopup.Popup(70000113);
			mPopup.SetActiveRecursively(false);
			mState = State.None;
		}

		mWaiting.SetActiveRecursively(false);
	}
		
	public void OnItemBuyIOS(string strRet)
	{
		ST<Util>.inst().Log("OnItemBuyIOS Ret: " + strRet);
		if(strRet.Contains("Purchased") || strRet.Contains("Restored"))
		{
			const int ItemCodeNum = 8;
			// The item code is read from the last eight characters of the store message. A message
			// ending in 12345678 gives 12345678, and int.Parse throws if those characters are not
			// digits.
			string itemCodeStr = strRet.Substring(strRet.Length - ItemCodeNum, ItemCodeNum);
			int itemCode = int.Parse(itemCodeStr);

			SendBuyItem(itemCode);
		}
		else if(strRet == "Purchasing")
		{
			// Purchasing moves to BuyingItem without restarting the timeout clock; messages not
			// matched here change nothing.
			mState = State.BuyingItem;
		}
		else if(strRet == "Failed")
		{
			mPopup.SetActiveRecursively(false);
			mWaiting.SetActiveRecursively(false);
			mState = State.None;
		}
	}
	
	public void Close_n_SetState_None()
	{
		// mWaiting only exists after the first purchase attempt, hence the null checks.
		if ( mPopup!= null ) mPopup.SetActiveRecursively(false);
		if ( mWaiting != null ) mWaiting.SetActiveRecursively(false);
		mState = State.None;
	}
	
	/// <summary>
	/// None allows a new purchase; WaitingItunes and BuyingItem run the timeout; Progress animates
	/// the bar; Congra waits for the popup to close.
	/// </summary>
	private enum State
	{
		None,
		WaitingItunes,
		BuyingItem,
		Progress,
		Congra,
	}
	
	const int ItemPerPage = 8;
	private GameObject[] mItemObjs = new GameObject[ItemPerPage];
	private List<int> mItemCodes = new List<int>();

	private GameObject mPopup;
	private int mCurPage;
	private int m_ChoiceItemIndex;
	private int mCurSlot;
	private GameObject mWaiting;
	private FriendInfo mGiftFriend;
	private SpriteText mItemInfo;
	private SpriteText mBonusText;
	
	/// <summary>
	/// Seconds spent waiting on the store, compared with kBuyingTimeout.
	/// </summary>
	private float	mBuyingPeriod = 0f;
	private const float kBuyingTimeout = 30f;
	private UIProgressBar mBar;
	private State mState = State.None;
	const float kProgTimeout = 1f;
	/// <summary>
	/// Remaining bar time in Progress, counting down from kProgTimeout into negatives.
	/// </summary>
	private float mProgPeriod;
	private int mObtainedReward = 0;
	private int mBonusCoin = 0;
}
