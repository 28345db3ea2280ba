//--[Class]--------------------------------------------------

using UnityEngine;

/// <summary>
/// Display state for one shop slot: its item code, whether it is priced in coin, how many free
/// coupons remain, and the price text and coin/cash/coupon icon that show it.
/// </summary>
public class DP_ItemInfo
{
	public int m_Index;
	public PackedSprite m_Ps_CoinOrCash;
	public bool m_IsPaidCoin;
	public SpriteText m_st;
	public uint m_itemCode;
	/// <summary>
	/// Free coupons left for this slot's item. Push_WishList lowers it when a coupon is spent and
	/// Pop_WishList raises it again; any value above zero switches a coin-priced item to the coupon
	/// icon.
	/// </summary>
	public uint m_CountOfCoupon;				// 아이템쿠폰 개수 -> 미리계산
	/// <summary>
	/// Set when a coupon was spent to add this slot's item to the wish list, so Pop_WishList
	/// refunds at most one coupon per removal.
	/// </summary>
	public bool m_UseCoupon;

	//------------------------------------------
	public void initialize( uint _itemCode , int _index )
	{
		// The icon is found by the slot index suffix. If it is not found, m_Ps_CoinOrCash stays
		// null on a fresh instance and Update_Frame does nothing for this slot.
		GameObject obj = GameObject.Find("G5_itemShop_ui_img_coin_" + _index );
		if( obj )
		{
			m_Ps_CoinOrCash = obj.GetComponent<PackedSprite>();
		}

		m_Index = _index;
		m_itemCode = _itemCode;

		m_CountOfCoupon = 0;
		m_UseCoupon = false;

		// m_itemCode must already be set, because RefreshCost looks the price up by it.
		RefreshCost();
	}

	public void RefreshCost()
	{
		// Coin takes priority: any nonzero coin price marks the item as coin-paid and the cash
		// price is not shown. For example, coin 0 and cash 5 displays "x5".
		int coin = DataManager.GetItemData((int)m_itemCode).mCoin;
		int cash = DataManager.GetItemData((int)m_itemCode).mCash;

		if( coin != 0 )
		{
			m_IsPaidCoin = true;
		}
		else
		{
			m_IsPaidCoin = false;
		}

		if( m_st != null )
		{
			if( m_IsPaidCoin )
			{
				m_st.Text = "x" + coin;
			}
			else
			{
				m_st.Text = "x" + cash;
			}
		}
	}

	public void Update_Frame()
	{
		if( m_Ps_CoinOrCash == null )
		{
			return;
		}

		// When coupons remain but the item is cash-priced, neither branch sets a frame, so the
		// icon keeps its current frame.
		if( m_CountOfCoupon > 0 )
		{
			if( m_IsPaidCoin )
			{
				m_Ps_CoinOrCash.SetCurFrame( (int)E_CoinOrCash.e_Coupon );
			}
		}
		else
		{
			if( m_IsPaidCoin )
			{
				m_Ps_CoinOrCash.SetCurFrame( (int)E_CoinOrCash.e_Coin );
			}
			else
			{
				m_Ps_CoinOrCash.SetCurFrame( (int)E_CoinOrCash.e_Cash );
			}
		}
	}
}


//----------------------------
public static class G5_ItemShop
{
	/// <summary>
	/// Result of an affordability check. Push_WishList and Push_Ok_Button choose a different popup
	/// for each failure kind.
	/// </summary>
	public enum eInspectResult
	{
		Success					= 0,
		NotEnough_Coin_or_Cash	= 1,
		NotEnough_FightCoin		= 2,
	}
	//-----------------------------------

	//--[Function]------------------------
	//*	해당 아이템의 행위가 끝난후 호출할 함수의 등록
	//	아이템보드->아이템->콜백
	//	아이템보드초기화<-콜백 호출
	private static CallBack_After_AnsUseItem m_pCallBack;

	// 아이템판매 PopUp
	private static GameObject mMain;
	/// <summary>
	/// Shown only while no item description is displayed; ShowDescMsg toggles it opposite to the
	/// description.
	/// </summary>
	private	static GameObject mNoticeMsg;		// Notice text img
	/// <summary>
	/// Set by Init and cleared only by Release(true), so a release without the callback leaves it
	/// set.
	/// </summary>
	public	static bool m_Opened = false;

	//---------------------------
	// DP_ItemInfo Display
	// - ItemCode
	// - Cost
	//---------------------------
	private static DP_ItemInfo[] m_Display_ItemInfo = null;// DisposableItem information


	/// <summary>
	/// True when the shop is opened to create a room. Init then shows the difficulty selector, and
	/// Push_Ok_Button sends a room request instead of releasing the shop.
	/// </summary>
	static bool m_ChoiceMapDifficulty = false;

	/// <summary>
	/// Up to three purchase slots, where a code of 0 marks an empty slot. Release does not clear
	/// it, so the next Init re-checks and rebuilds the previous list.
	/// </summary>
	public static WishList m_WishList = new WishList();
	
	/// <summary>
	/// True only in Multi mode when not fighting a friend. It enables the fight-coin check in
	/// Inspect_EnoughCoin.
	/// </summary>
	public static bool m_IsRandomFightMode = false; //랜덤대전지 , 지인대전인지 구분

	private static GameObject mNoticeFightCoin = null;

	private static Mark_Free m_Mark_Free = new Mark_Free();
	private static Mark_Sold m_Mark_Sold = new Mark_Sold();

	/// <summary>
	/// Three difficulty indicators, one for each difficulty value 0 to 2; Refresh_MapDifficulty
	/// keeps exactly one active.
	/// </summary>
	private static GameObject[] m_ChoiceDifficluty = new GameObject[3];

	/// <summary>
	/// One item button prefab for each display slot, created by Init and destroyed by Release.
	/// </summary>
	private static GameObject[] mSellItems = new GameObject[5];
	/// <summary>
	/// Bought-item prefabs, one per wish list slot at the same index. Push_WishList creates them
	/// and Pop_WishList destroys them.
	/// </summary>
	private static GameObject[] mBought_Items = new GameObject[3];

	/// <summary>
	/// Index 0 holds the item name and index 1 holds its description.
	/// </summary>
	private static SpriteText[] mDescriptionTextItem = new SpriteText[2];
	private	static PackedSprite mDesc = new PackedSprite();//SellItem - mouse over으로 설명띄우는것
	
	private	static GameObject m_CoverForLevelLimit = null;

	/// <summary>
	/// Guards against a second Init and makes Update a no-op until Init has finished.
	/// </summary>
	public static bool mIsInit = false;
	//--[Function]------------------------
	public static bool IsHaveFreeCoupon( int _ItemCode )
	{
		// Returns true if any display slot holding this code has coupons left; a matching slot
		// with no coupons does not stop the scan. m_Display_ItemInfo must already be built by
		// Init.
		bool result = false;
		
		for( int n = 0; n < Constants.MAX_DP_ITEM_SLOT; ++n )
		{
			if( m_Display_ItemInfo[n].m_itemCode == _ItemCode )
			{
				if( m_Display_ItemInfo[n].m_CountOfCoupon > 0 )
				{
					result = true;
					break;
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Only the first slot with this code is changed. A positive count replaces the price text with
	/// the coupon count and adds the free mark. A count of zero or less removes the mark and
	/// restores the price. A code that matches no slot changes nothing.
	/// </summary>
	public static void Set_ItemCost_Free( int _ItemCode , int _Count )
	{
		for( int n = 0; n < Constants.MAX_DP_ITEM_SLOT; ++n )
		{
			if( m_Display_ItemInfo[n].m_itemCode == _ItemCode )
			{
				if( _Count > 0 )
				{
					m_Display_ItemInfo[n].m_st.Text = "x" + _Count;
					m_Mark_Free.Add( n );
				}
				else
				{
					m_Mark_Free.Remove( n );
					m_Display_ItemInfo[n].RefreshCost();
				}

				m_Display_ItemInfo[n].m_CountOfCoupon = (uint)_Count;
				break;
			}
		}
	}


	/// <summary>
	/// Slots 0 to 4 are indexed directly. Multi mode shows Elixir B and C in slots 1 and 2; other
	/// modes show Elixir A and B. Init picks the button prefabs for those slots by the same mode
	/// test, so each button matches its price text.
	/// </summary>
	public static void Initialize_ItemCost_default()
	{

		m_Display_ItemInfo[0].initialize( (uint)E_GameItem.eGameItem_Add_Bell_Time, 0 );
	
		if(GlobalMyInfo.m_CurrentMode==Constants.eGameMode.Multi)

		{

			m_Display_ItemInfo[1].initialize( (uint)E_GameItem.eGameItem_Elixir_B, 1 );
			m_Display_ItemInfo[2].initialize( (uint)E_GameItem.eGameItem_Elixir_C, 2 );
	   
		}

		else

		{

			m_Display_ItemInfo[1].initialize( (uint)E_GameItem.eGameItem_Elixir_A, 1 );
			m_Display_ItemInfo[2].initialize( (uint)E_GameItem.eGameItem_Elixir_B, 2 );

		}


		m_Display_ItemInfo[3].initialize( (uint)E_GameItem.eGameItem_Vitamin_A, 3 );
		m_Display_ItemInfo[4].initialize( (uint)E_GameItem.eGameItem_Vitamin_B, 4 );
	}

	//-----------------------------------------------
	public static void ClearWishList()
	{
		//-- 구매목록 초기화
		m_WishList.Clear();
	}
	//---------------------------

	private static void ShowDescMsg(int _ItemCode)
	{
		// An argument of -1 hides the description and shows the no-item notice.
		bool show = true;

		if(_ItemCode == -1)
		{
			show = false;
		}

		mDesc.gameObject.SetActiveRecursively(show);

		if(show)
		{
			// The frame is the code's offset from the bell-time code, and codeOffset plus that
			// offset is the item code again. For example, a code two above the bell-time code
			// shows frame 2 and the name and description of that same code.
			int strOrderOffset= _ItemCode - (int)E_GameItem.eGameItem_Add_Bell_Time;
			mDesc.SetCurFrame(strOrderOffset);

			int codeOffset = (int)E_GameItem.eGameItem_Add_Bell_Time;

			mDescriptionTextItem[0].Text = StringMgr.GetName(codeOffset + strOrderOffset);
			mDescriptionTextItem[1].Text = StringMgr.GetDesc(codeOffset + strOrderOffset);
		}

		else
		{
			for(int i=0;i<2;i++)
				mDescriptionTextItem[i].Text = string.Empty;	
		}

		bool show_noticeMsg = !show;
		mNoticeMsg.SetActiveRecursively(show_noticeMsg);
	}

	//-------------------------------
	public static void Init(string strParent, CallBack_After_AnsUseItem _pCallBack,float _Z , bool _ChoiceMapDifficulty)
	{
		ST<Util>.inst().Log( "ItemShop Init() ,ChoiceMap : "+_ChoiceMapDifficulty+",Z :"+_Z );
		// A second call is ignored until Release clears mIsInit.
		if(mIsInit) return;
		m_ChoiceMapDifficulty = _ChoiceMapDifficulty;
		// The popup prefab must be created first, because every GameObject.Find below looks up
		// objects inside it by name.
		mMain = G5_OneLobby.inst.CreateObj("ui_data/prefab/ui_itemShop", strParent, new Vector3(0 , 0 , _Z));
		GameObject goG5_itemShop_ui_bt_coin = GameObject.Find( "G5_itemShop_ui_bt_coin" );
		GameObject goG5_itemShop_ui_bt_coin1 = GameObject.Find( "G5_itemShop_ui_bt_coin1" );


		// The coin buttons are hidden while a game is being played and shown otherwise.
		if(G5_OneLobby.inst.IsPlayingGameState())
		{
			if( goG5_itemShop_ui_bt_coin != null )
			{
				goG5_itemShop_ui_bt_coin.SetActiveRecursively(false);
			}
			if( goG5_itemShop_ui_bt_coin1 != null )
			{
				goG5_itemShop_ui_bt_coin1.SetActiveRecursively(false);
			}
		}
		else
		{
			if( goG5_itemShop_ui_bt_coin != null )
			{
				goG5_itemShop_ui_bt_coin.SetActiveRecursively(true);
			}
			if( goG5_itemShop_ui_bt_coin1 != null )
			{
				goG5_itemShop_ui_bt_coin1.SetActiveRecursively(true);
			}
		}

		GameObject gogoG5_itemShop_ui_bt_gamePlay = GameObject.Find( "G5_itemShop_ui_bt_gamePlay" );
		GameObject gogoG5_multi_randomM_ui_bt = GameObject.Find( "G5_multi_randomM_ui_bt" );

		// In room-creation mode the play button is hidden and the difficulty indicators are
		// collected before the current difficulty is shown. Otherwise the multi buttons are
		// hidden.
		if( _ChoiceMapDifficulty == true ) //멀티모드로 만든방이면
		{
			// Game start button

			gogoG5_itemShop_ui_bt_gamePlay.SetActiveRecursively( false );
			
			for(int i=0;i<3;i++)
			{
				m_ChoiceDifficluty[i] = GameObject.Find( "G5_multi_randomM_ui_bt_mapLv"+i );
			}

			byte difficulty = (byte)GlobalMyInfo.m_MapDiffiCulty;
			Refresh_MapDifficulty( difficulty );
		}
		else
		{
			gogoG5_multi_randomM_ui_bt.SetActiveRecursively( false );
		}

		m_CoverForLevelLimit = GameObject.Find( "G5_itemShop_namal_def" );

		if( m_CoverForLevelLimit != null )
		{
			// The cover is hidden only when the player's level reaches the equip limit; below it,
			// the prefab's own state is kept.
			if( GlobalMyInfo.nLevel >= ST<G5_Global>.inst().m_LimitLevelForEquip )
			{
				m_CoverForLevelLimit.SetActiveRecursively( false );
			}
		}

		m_Mark_Free.Initialize();
		m_Mark_Sold.Initialize();

		if( GlobalMyInfo.m_IsFightToFriend == false && GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Multi )
		{
			m_IsRandomFightMode = true;
		}
		else
		{
			m_IsRandomFightMode = false;
		}

		mNoticeFightCoin = GameObject.Find( "G5_itemShop_ui_multi_coin" );
		if( m_IsRandomFightMode == true )
		{
			mNoticeFightCoin.SetActiveRecursively( true );
		}
		else
		{
			mNoticeFightCoin.SetActiveRecursively( false );
		}
		//---------

		//--[Necessary]------------------
		m_Opened = true;
		//---------
		m_pCallBack = null;
		// The callback is reset each Init, so a null argument leaves no callback from an earlier
		// session.
		if( _pCallBack != null ) m_pCallBack = _pCallBack;
		//--------

		mDesc = GameObject.Find("G5_itemShop_ui_img_txtdata0").GetComponent<PackedSprite>();
		for(int i=0;i<2;i++)
		{
			mDescriptionTextItem[i] = GameObject.Find( "G5_itemShop_ui_txt_itemdata"+i).GetComponent<SpriteText>();
			mDescriptionTextItem[i].Text = string.Empty;
		}
		
		mNoticeMsg = GameObject.Find("G5_itemShop_ui_img_txt_noitem");
		
		// This sets the initial state of an empty description with the notice shown. It must come
		// after mNoticeMsg is assigned.
		ShowDescMsg(-1);

		mSellItems[0] = G5_OneLobby.inst.CreateObj("UI_data/prefab/itemShop/itemShop_40000014", "G5_itemShop_ui_img_itemBack_0");

		if( GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Multi )
		{
			mSellItems[1] = G5_OneLobby.inst.CreateObj("UI_data/prefab/itemShop/itemShop_40000016", "G5_itemShop_ui_img_itemBack_1");
			mSellItems[2] = G5_OneLobby.inst.CreateObj("UI_data/prefab/itemShop/itemShop_40000017", "G5_itemShop_ui_img_itemBack_2");
		}
		else
		{
			mSellItems[1] = G5_OneLobby.inst.CreateObj("UI_data/prefab/itemShop/itemShop_40000015", "G5_itemShop_ui_img_itemBack_1");
			mSellItems[2] = G5_OneLobby.inst.CreateObj("UI_data/prefab/itemShop/itemShop_40000016", "G5_itemShop_ui_img_itemBack_2");
		}
		
		mSellItems[3] = G5_OneLobby.inst.CreateObj("UI_data/prefab/itemShop/itemShop_40000018", "G5_itemShop_ui_img_itemBack_3");
		mSellItems[4] = G5_OneLobby.inst.CreateObj("UI_data/prefab/itemShop/itemShop_40000019", "G5_itemShop_ui_img_itemBack_4");

		G5_OneLobby.inst.SetInvoke(mMain.transform);

		//-- 단품 개수 정보 , 구매품목 GUI, 구매품목
		m_Display_ItemInfo = new DP_ItemInfo[Constants.MAX_DP_ITEM_SLOT];
		for( int i = 0; i < Constants.MAX_DP_ITEM_SLOT; ++i )
		{
			m_Display_ItemInfo[i] = new DP_ItemInfo();
			m_Display_ItemInfo[i].m_st = GameObject.Find( "G5_itemShop_ui_txt_itemMoney_" + i ).GetComponent<SpriteText>();
			m_Display_ItemInfo[i].m_st.Text = string.Empty;
			m_Display_ItemInfo[i].m_itemCode = 0;
			m_Display_ItemInfo[i].m_UseCoupon = false;
			m_Display_ItemInfo[i].m_CountOfCoupon = 0;
		}
		Initialize_ItemCost_default(); //아이템

		//-- 구매목록 초기화
		m_WishList.Initialize_UI();

		//-- FreeCupon갯수 적용
		for( int j = 0; j < 6; j++ )
		{
			int itemCode = (int)E_GameItem.eGameItem_Add_Bell_Time + j;

			int count = GlobalMyInfo.Get_FreeEquipItem(itemCode);

			if( count != 0 )
			{
				Set_ItemCost_Free( itemCode, count );
			}
		}

		//-- 충분한 금액이 안됐을때
		eInspectResult eCheck = Inspect_EnoughCoin_All();

		if( eCheck != eInspectResult.Success ) //돈부족
		{
			ClearWishList();
			m_WishList.Refresh();
			GlobalPopup.Popup( 70000047,ePopupStyle._JustClose,2.3f ); //돈이부족하여 구매목록이 초기화되었습니다.
		}

		else
		{
			// The kept codes are copied, the list is cleared, and each code is pushed again. This
			// recreates the bought-item prefabs, coupon spending and sold marks. In a friend fight
			// Elixir C is left as 0 and not re-added; for example, [A, C, 0] becomes [A, 0, 0],
			// and A goes back into slot 0.
			int[] ref_ItemCode = new int[3];

			//기존의 구매목록 담기
			for(int i=0;i<3;i++)
			{
				if(GlobalMyInfo.m_IsFightToFriend && m_WishList.Get(i) == (int)E_GameItem.eGameItem_Elixir_C)
				{
					continue;
				}

				ref_ItemCode[i] = m_WishList.Get(i);
			}

			ClearWishList();
			m_WishList.Refresh();

			for(int i=0;i<3;++i)
			{
				int itemCode = ref_ItemCode[i];

				if(itemCode==0)
				{
					continue;
				}

				Push_WishList(itemCode);
			}
		}


		// Set last, so Update only runs once every slot exists.
		mIsInit = true;
	}

	public static void Update()
	{
		if( false == mIsInit )
			return;

		for( int i = 0; i < Constants.MAX_DP_ITEM_SLOT; ++i )
		{
			// Refreshes each slot's coin, cash or coupon icon every frame.
			if( m_Display_ItemInfo[i] != null ) m_Display_ItemInfo[i].Update_Frame();
		}
	}

	// _CallBack == 콜백호출, 참이면 콜백호출
	public static void Release( bool _CallBack )
	{
		// Destroys everything Init created. Only when _CallBack is true does it call the
		// registered callback and clear m_Opened.
		ST<Util>.inst().Log( "itemShop Release() CallBack --> " + _CallBack );

		GameObject gogoG5_itemShop_ui_bt_gamePlay = GameObject.Find( "G5_itemShop_ui_bt_gamePlay" );
		if( gogoG5_itemShop_ui_bt_gamePlay != null )
		{
			gogoG5_itemShop_ui_bt_gamePlay.SetActiveRecursively( false );
		}

		GameObject gogoG5_multi_randomM_ui_bt = GameObject.Find( "G5_multi_randomM_ui_bt" );
		if( gogoG5_multi_randomM_ui_bt != null )
		{
			gogoG5_multi_randomM_ui_bt.SetActiveRecursively( false );
		}
			
		//--[Function]------------------------
		// 아이템판매 PopUp
		mIsInit = false;

		m_Mark_Free.Release();
		m_Mark_Sold.Release();

		// 만약 구매후 닫기면 아이템사용 콜백호출
		if( _CallBack == true )
		{
			if( m_pCallBack != null )
				m_pCallBack();//모든 아이템 사용시 초기화하는함수
			m_Opened = false;
		}

		// 메모리 반환
		for(int i=0;i<5;i++)
		{
			G5_OneLobby.inst.DestroyObj( mSellItems[i] );
		}

		for(int i=0;i<3;i++)
		{
			G5_OneLobby.inst.DestroyObj( mBought_Items[i] );
		}

		// The root is destroyed last, after the item and bought prefabs created under slot
		// objects.
		G5_OneLobby.inst.DestroyObj_Immediately( mMain );
	}

	//**-----------------WishList--------
	public static eInspectResult Inspect_EnoughCoin( int _ItemCode, bool _IsOnlyWishListCost)
	{
		// An item with a coupon counts as affordable whatever its price.
		bool inspected = IsHaveFreeCoupon( _ItemCode );

		if( inspected == true )	// free user는 무한구매
		{
			return eInspectResult.Success;  //성공
		}

		int itemCoin = DataManager.GetItemData(_ItemCode).mCoin;
		int itemCash = DataManager.GetItemData(_ItemCode).mCash;

		// Starts from the wish list totals and, unless only the list is being checked, adds this
		// item's price. For example, with 100 coins, a list total of 80 and a 30-coin item, 110 is
		// needed, so the result is NotEnough_Coin_or_Cash.
		int totalCoin = m_WishList.m_TotalCoin;
		int totalCash = m_WishList.m_TotalCash;

		if (!_IsOnlyWishListCost)
		{
			totalCoin += itemCoin;
			totalCash += itemCash;
		}

		if (GlobalMyInfo.m_nCoin < totalCoin || GlobalMyInfo.m_nCash < totalCash)
		{
			return eInspectResult.NotEnough_Coin_or_Cash; //돈이 모자람
		}

		// In random fights the coin also has to cover the fight bet. For example, with a bet of
		// 50, a list total of 30 and a 10-coin item, at least 90 coins are needed. Cash is not
		// part of this test.
		if( m_IsRandomFightMode )
		{
			ST<Util>.inst().Log( "itemCode : " + _ItemCode 
								+ "] My Coin" + GlobalMyInfo.m_nCoin + ",WishCoin " 
								+ m_WishList.m_TotalCoin + "Price : " + itemCoin 
								+ ",FightCoin : " + DataManager.mFightCoin);

			int totalFightBetCoin = DataManager.mFightCoin;

			if( _IsOnlyWishListCost == true )
			{
				totalFightBetCoin += m_WishList.m_TotalCoin;
			}
			else
			{
				totalFightBetCoin += m_WishList.m_TotalCoin + itemCoin;
			}

			ST<Util>.inst().Log("total Check maCoin : " + GlobalMyInfo.m_nCoin + ", totalPay : " + totalFightBetCoin);

			if( GlobalMyInfo.m_nCoin < totalFightBetCoin )
			{
				return eInspectResult.NotEnough_FightCoin;
			}
		}

		return eInspectResult.Success;
	}

	/// <summary>
	/// Checks each filled wish list slot against the list totals only and returns the first
	/// failure. An item with a coupon passes on its own, and an empty list returns Success.
	/// </summary>
	public static eInspectResult Inspect_EnoughCoin_All()
	{
		//3개의 slot에 대한 밸러스조사 => 뭐가 에러가 났는지 검출할수있다.
		for(int i=0;i<3;++i)
		{
			int itemCode = m_WishList.Get(i);

			if(0==itemCode) continue;

			eInspectResult eCheck = Inspect_EnoughCoin(itemCode, true);

			if(eCheck==eInspectResult.NotEnough_Coin_or_Cash || (eCheck==eInspectResult.NotEnough_FightCoin) ) //못산다면,
			{
				ST<Util>.inst().Log( i+" ] Total itemCode : "+itemCode+"] My Coin"+GlobalMyInfo.m_nCoin+",WishCoin "+m_WishList.m_TotalCoin+",FightCoin : "+ DataManager.mFightCoin+". result : "+eCheck);
				return eCheck;
			}
		}

		return eInspectResult.Success;
	}

	private static void Push_WishList(int _ItemCode)
	{
		// The coupon state is captured before any change, so a coupon spent below refers to the
		// state at the time of the click.
		bool IsHaveFreeCoupon_ = IsHaveFreeCoupon(_ItemCode);
		eInspectResult eCheck = Inspect_EnoughCoin(_ItemCode,false);

		if(eCheck == eInspectResult.NotEnough_Coin_or_Cash)
		{
			GlobalPopup.Popup( 70000011,ePopupStyle._JustClose,2.3f );
			return;
		}
		else if(eCheck == eInspectResult.NotEnough_FightCoin)
		{
			GlobalPopup.Popup( 70000142,ePopupStyle._JustClose,2.3f );
			return;
		}

		//Slot에 꽂기 + 결재요청
		bool Pushed_Success = false;

		// The item goes into the first empty slot. If no slot is empty, Pushed_Success stays false
		// and the list-full popup is shown.
		for(int i=0;i<3;++i)
		{
			if( m_WishList.Get(i)!= 0)
				continue;

			m_WishList.Push( _ItemCode,i );
			
			//구매물품
			mBought_Items[i] = G5_OneLobby.inst.CreateObj("UI_data/prefab/itemShop/itemShop_" + _ItemCode, "G5_itemShop_ui_img_usedItemBack_"+i);
			UIButton pUiItem = mBought_Items[i].GetComponent<UIButton>();
			pUiItem.scriptWithMethodToInvoke = G5_OneLobby.inst;
			pUiItem.methodToInvoke = "itemShop_My_" + _ItemCode;

			if( IsHaveFreeCoupon_ == true )
			{
				for( int n = 0; n < Constants.MAX_DP_ITEM_SLOT; ++n )
				{
					if( m_Display_ItemInfo[n].m_itemCode == _ItemCode )
					{
						--m_Display_ItemInfo[n].m_CountOfCoupon;
						m_Display_ItemInfo[n].m_UseCoupon = true;
						// Shows the remaining coupon count; when it reaches zero,
						// Set_ItemCost_Free restores the normal price and removes the free mark.
						Set_ItemCost_Free( _ItemCode, (int)m_Display_ItemInfo[n].m_CountOfCoupon );
						break;
					}
				}
			}

			//구매하였습니다 표현 - 판매품목
			for(int n = 0 ; n < Constants.MAX_DP_ITEM_SLOT ; ++n)
			{
				// Every slot with this code gets the sold mark, because this loop does not stop at
				// the first match.
				if( m_Display_ItemInfo[n].m_itemCode == (_ItemCode) )
				{
					m_Mark_Sold.Add(n);
				}
			}

			ShowDescMsg(_ItemCode);
			
			Pushed_Success = true;
			break;
		}



		// Push Failed
		if( !Pushed_Success)
		{
			GlobalPopup.Popup( 70000076,ePopupStyle._JustClose,2.3f );
		}
	}

	private static void Pop_WishList(int _ItemCode)
	{
		for(int i=0;i<3;++i)
		{
			// Only the first wish list slot holding this code is removed, along with its bought
			// prefab at the same index.
			if( m_WishList.Get(i) == (_ItemCode) )
			{
				//pop wishlist
				m_WishList.Pop( (_ItemCode) );

				//Destroy
				G5_OneLobby.inst.DestroyObj( mBought_Items[i] );

				//_ItemCode
				for( int n = 0; n < Constants.MAX_DP_ITEM_SLOT; ++n )
				{
					if( m_Display_ItemInfo[n].m_itemCode == _ItemCode )//아이템슬롯을 다 뒤져본다
					{
						// A coupon is refunded only if one was spent, and the slot is returned to
						// showing its coupon count.
						if( m_Display_ItemInfo[n].m_UseCoupon == true )//사용한 슬롯이 맞다면
						{
							++m_Display_ItemInfo[n].m_CountOfCoupon; //원래대로 만들고
							m_Display_ItemInfo[n].m_UseCoupon = false;//사용안함 상태로 바꾸고
							Set_ItemCost_Free( _ItemCode, (int)m_Display_ItemInfo[n].m_CountOfCoupon );
						}
						
						m_Mark_Sold.Remove(n); //다시 팔리지 않는 상태로 돌림
						break;
					}
				}
				
				ShowDescMsg(-1);
				break;
			}
		}
	}
	//--[Function]------------------------

	public static void itemShop_40000014()
	{
		int code = (int)E_GameItem.eGameItem_Add_Bell_Time;
		// Each item button toggles its item: if it is already in the list it is removed, otherwise
		// it is added. The buttons therefore never add the same item twice.
		if(m_WishList.IsHave(code) )
		{
			itemShop_My_40000014();
			return;
		}
		Push_WishList(code);
	}

	public static void itemShop_My_40000014()
	{
		Pop_WishList((int)E_GameItem.eGameItem_Add_Bell_Time);
	}
	//-----------------------

	public static void itemShop_40000015()
	{
		int code = (int)E_GameItem.eGameItem_Elixir_A;
		if(m_WishList.IsHave(code) )
		{
			itemShop_My_40000015();
			return;
		}
		Push_WishList(code);
	}

	public static void itemShop_My_40000015()
	{
		Pop_WishList((int)E_GameItem.eGameItem_Elixir_A);
	}
	//-----------------------

	public static void itemShop_40000016()
	{
		int code = (int)E_GameItem.eGameItem_Elixir_B;
		if(m_WishList.IsHave(code) )
		{
			itemShop_My_40000016();
			return;
		}
		Push_WishList(code);
	}

	public static void itemShop_My_40000016()
	{
		Pop_WishList((int)E_GameItem.eGameItem_Elixir_B);

	}
	//-----------------------

	public static void itemShop_40000017()
	{
		// The friend-fight refusal comes before the toggle, so in that mode this button neither
		// adds nor removes. Init already drops this item from a kept list in that mode.
		if(GlobalMyInfo.m_IsFightToFriend)
		{
			GlobalPopup.Popup( 70000045,ePopupStyle._JustClose,2.3f );
			return;
		}

		int code = (int)E_GameItem.eGameItem_Elixir_C;
		if(m_WishList.IsHave(code) )
		{
			itemShop_My_40000017();
			return;
		}
		Push_WishList(code);
	}

	public static void itemShop_My_40000017()
	{
		Pop_WishList((int)E_GameItem.eGameItem_Elixir_C);
	}
	//-----------------------

	public static void itemShop_40000018()
	{
		int code = (int)E_GameItem.eGameItem_Vitamin_A;
		if(m_WishList.IsHave(code) )
		{
			itemShop_My_40000018();
			return;
		}
		Push_WishList(code);
	}

	public static void itemShop_My_40000018()
	{
		Pop_WishList((int)E_GameItem.eGameItem_Vitamin_A);
	}
	//-----------------------

	public static void itemShop_40000019()
	{
		int code = (int)E_GameItem.eGameItem_Vitamin_B;
		if(m_WishList.IsHave(code) )
		{
			itemShop_My_40000019();
			return;
		}
		Push_WishList(code);
	}

	public static void itemShop_My_40000019()
	{
		Pop_WishList((int)E_GameItem.eGameItem_Vitamin_B);
	}

	//-----------------------
	// multi room level 
	//-----------------------

	public static void G5_multi_ui_bt_left()
	{
		byte curDifficulty = (byte)GlobalMyInfo.m_MapDiffiCulty;

		curDifficulty--;
		
		// Decrementing a byte at 0 wraps to 255, which is clamped to 2, so pressing left cycles 0,
		// 2, 1, 0.
		if( curDifficulty > 2 ) // byte 0 - 1 = 255
			curDifficulty = 2;

		GlobalMyInfo.m_MapDiffiCulty = (MapData_Multi.Difficulty)curDifficulty;

		Refresh_MapDifficulty( curDifficulty );
	}

	public static void G5_multi_ui_bt_right()
	{
		byte curDifficulty = (byte)GlobalMyInfo.m_MapDiffiCulty;
		curDifficulty++;

		// Pressing right cycles 0, 1, 2, 0.
		if( curDifficulty > 2 )
			curDifficulty = 0;

		GlobalMyInfo.m_MapDiffiCulty = (MapData_Multi.Difficulty)curDifficulty;

		Refresh_MapDifficulty( curDifficulty );
	}

	public static void Push_Ok_Button()
	{
		// The list is checked again at confirm time, and the matching popup is shown on failure.
		eInspectResult eCheck = Inspect_EnoughCoin_All();

		switch( eCheck )
		{
		case eInspectResult.NotEnough_Coin_or_Cash :
			GlobalPopup.Popup(70000011); //총 구매물품 비용이 보유하신 금액보다 많습니다. 구매 가능한 물품금액으로 조정해 주십시오.
			return;

		case eInspectResult.NotEnough_FightCoin :
			GlobalPopup.Popup(70000142); //해당 구매물품으로 대전을 신청할 경우 배팅할 금액이 배팅 가능한 전체 골드 버튼 금액보다 많습니다.
			return;
		}

		if( m_ChoiceMapDifficulty == true ) //멀티로만 들어옴,골드모드는 안들어옴 
		{
			uint difficulty = (uint)GlobalMyInfo.m_MapDiffiCulty;
			
			// In room-creation mode the shop stays open and the chosen difficulty is sent with
			// either the friend-room or the game-room request.
			Loading_Img.On_Unlimit(3);
		
			if( GlobalMyInfo.m_IsFightToFriend == true ) //IsFightToFriend - 친구와 대결 true
			{
				ST<G5_NetMgr>.inst().SendREQ_MAKE_FRIEND_ROOM( difficulty );
			}
			else
			{
				ST<G5_NetMgr>.inst().SendREQ_INSERT_GAMEROOM( difficulty );
			}
		}
		else //골드모드 들어옴
		{
			// Otherwise the shop closes and the registered callback fires.
			Release(true);
		}
	}

	private static void Refresh_MapDifficulty( byte _Difficulty )
	{
		// The value must be 0 to 2 because it indexes the three indicators; the callers keep it in
		// that range.
		for(int i=0;i<3;i++)
		{
			m_ChoiceDifficluty[i].SetActiveRecursively( false );
		}

		m_ChoiceDifficluty[_Difficulty].SetActiveRecursively( true );
	}
}


/// <summary>
/// Free-coupon overlays, one per display slot, placed on that slot's item background.
/// </summary>
public class Mark_Free
{
	private GameObject[] mMark_Free = new GameObject[Constants.MAX_DP_ITEM_SLOT];

	public Mark_Free()
	{

	}

	public void Initialize()
	{

	}

	public void Release()
	{
		for(int i=0;i<Constants.MAX_DP_ITEM_SLOT;i++)
		{
			Remove( i );
		}
	}

	public void Add( int _index)
	{
		if( _index >= Constants.MAX_DP_ITEM_SLOT )
		{
			// An index at or past the slot count is reported through the client error notice.
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR( "_index >= Constants.MAX_DP_ITEM_SLOT" );
		}

		mMark_Free[_index] = G5_OneLobby.inst.CreateObj_KeepPos("UI_data/prefab/", "ui_itemShop_free", "G5_itemShop_ui_img_itemBack_" + _index );
	}

	/// <summary>
	/// Does nothing for an empty slot, so calling Release repeatedly is harmless.
	/// </summary>
	public void Remove( int _index )
	{
		if( mMark_Free[_index] != null )
		{
			G5_OneLobby.inst.DestroyObj( mMark_Free[_index] );
			mMark_Free[_index] = null;
		}
	}
}

/// <summary>
/// Sold overlays, one per display slot, used the same way as Mark_Free.
/// </summary>
public class Mark_Sold
{
	private GameObject[] mMark_Sold = new GameObject[Constants.MAX_DP_ITEM_SLOT];
	
	public Mark_Sold()
	{
		
	}
	
	public void Initialize()
	{
		
	}
	
	public void Release()
	{
		for(int i=0;i<Constants.MAX_DP_ITEM_SLOT;i++)
		{
			Remove( i );
		}
	}
	
	public void Add( int _index)
	{
		if( _index >= Constants.MAX_DP_ITEM_SLOT )
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR( "_index >= Constants.MAX_DP_ITEM_SLOT" );
		}
		
		mMark_Sold[_index] = G5_OneLobby.inst.CreateObj_KeepPos("UI_data/prefab/", "ui_itemShop_sold", "G5_itemShop_ui_img_itemBack_" + _index );
	}
	
	public void Remove( int _index )
	{
		if( mMark_Sold[_index] != null )
		{
			G5_OneLobby.inst.DestroyObj( mMark_Sold[_index] );
			mMark_Sold[_index] = null;
		}
	}
}
