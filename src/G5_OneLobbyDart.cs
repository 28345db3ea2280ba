/*
 * Runs a dart roulette screen where the player spins a wheel, throws a dart and buys more darts
 * with cash. The state field moves None to Roll when start is pressed, and the server's throw
 * answer moves it from Roll to Stopping. Update spins the wheel, slows it to Stop and shows the
 * won item before returning to None. NetworkUpdate copies server answers into GlobalMyInfo, and
 * the Refresh methods redraw labels and buttons from those shared values. Button handlers are
 * called by scene name and check mState and the server connection before they send requests.
 */
using UnityEngine;


public class G5_OneLobbyDart : G5_OneLobbyBase
{
	//--------------------------------------------------------------
	private const int MaxDart = 5;
	/// <summary>
	/// Cash cost per dart, so buying 3 darts costs 3.
	/// </summary>
	private const int DartCash = 1;
	/// <summary>
	/// Seconds the wheel takes to slow from full speed to zero after a successful throw.
	/// </summary>
	private const float StoppingPeriod = 2.0f;
	/// <summary>
	/// Seconds the stopped wheel waits before the result panel opens.
	/// </summary>
	private const float StopPeriod = 1.0f;
	//--------------------------------------------------------------
	private GameObject[] mDarts = new GameObject[5];
	private GameObject mBuy;
	private GameObject mGet;		
	private SpriteText mDartCount;
	private SpriteText mBuyCash;
	
	private SpriteText mLeftTime;
	private SpriteText mMyCash;
	
	private SpriteText mMyCoin;
	
	private GameObject mDart;
	private GameObject mTarget;
	//--------------------------------------------------------------
	private byte mBuyDartCount;
	//--------------------------------------------------------------
	private GameObject mStart;
	private GameObject mShootButton;
	private GameObject mNoDart;
	//이케 해줘야지 버튼의 크기가 이쁜 상태에서 시작한다...
	private Vector3 mStart_Scale;
	private Vector3 mStop_Scale;
	
	/// <summary>
	/// Drives Update and guards every button handler; most actions only run in None.
	/// </summary>
	private State mState;
	/// <summary>
	/// Elapsed seconds, reset when entering Stopping and reused for the Stop wait.
	/// </summary>
	private float mCurPeriod;
	
	//--------------------------------------------------------------
	int [] mItemCodes = new int[7];
	private int mObtainedItemCode;
	//--------------------------------------------------------------
	private Color m_roulette_color;
	private GameObject m_btnEmblem;
	private GameObject mObtainedEmblem;
	private int mCurEmb;
	//--------------------------------------------------------------
	enum State
	{
		None,
		Roll,
		Stopping,
		Stop
	}
	//--------------------------------------------------------------
	public override void Start()
	{
		mState = State.None;
		
		mDartCount = GameObject.Find("G5_rouletteBuy_ui_txt_num").GetComponent<SpriteText>();
		mBuyCash = GameObject.Find("G5_rouletteBuy_ui_txt_coinNum").GetComponent<SpriteText>();
		
		mLeftTime = GameObject.Find("G5_roulette_ui_txt_limit").GetComponent<SpriteText>();
		// The cooldown timer stays hidden until RefreshLeftDart finds no darts left.
		mLeftTime.gameObject.SetActiveRecursively(false);
		mMyCoin = GameObject.Find("G5_roulette_ui_txt_coin").GetComponent<SpriteText>();
		mMyCash = GameObject.Find("G5_roulette_ui_txt_cash").GetComponent<SpriteText>();
	
		mTarget = GameObject.Find("G5_roulette_ui_img_roulette");
		mDart = GameObject.Find("G5_roulette_ui_rot_rot_dart");
		mDart.SetActiveRecursively(false);
		mBuy = GameObject.Find("G5_roulette_ui_img_buy");
		mBuy.SetActiveRecursively(false);
		mGet = GameObject.Find("G5_roulette_ui_img_get");
		mGet.SetActiveRecursively(false);
		mStart = GameObject.Find("G5_roulette_ui_bt_start");
		//이케 해줘야지 버튼의 크기가 이쁜 상태에서 시작한다...끝났을때..
		mStart_Scale = mStart.transform.localScale;
		mShootButton = GameObject.Find("G5_roulette_ui_sta_noStart");
		mStop_Scale = mShootButton.transform.localScale;
		mNoDart = GameObject.Find("G5_roulette_ui_sta_noStart");
		// mShootButton now holds the stop button, hidden until SetRollState shows it.
		mShootButton = GameObject.Find("G5_roulette_ui_bt_stop");
		mShootButton.SetActiveRecursively(false);
		
		mItemCodes[0] = 40000000;
		mItemCodes[1] = 40000001;
		mItemCodes[2] = 40000002;
		mItemCodes[3] = 40000014;
		mItemCodes[4] = 40000016;
		mItemCodes[5] = 40000018;
		mItemCodes[6] = 40000019;
		
		// Placeholder only; UpdateDartTime sets it again from the dart count every frame.
		mDartTextState = enum_DartTextState.enum_DartCounting;

		for( int i=0; i < MaxDart; ++i )
			mDarts[i] = GameObject.Find("G5_roulette_ui_img_dart_s_" + i );
		
		RefreshButton();
		RefreshBuyDartCount();
		RefreshLeftDart();
		
		// Requests the dart state from the server; the shown refreshes use GlobalMyInfo values as
		// they are now.
		ST<G5_NetMgr>.inst ().SendREQ_DART_INFO ();
		
		// Base wheel color; only its RGB is reused when alpha is switched between dim and full.
		m_roulette_color = mTarget.GetComponent<PackedSprite>().color;
		
		GlobalMyInfo.m_bChangedDart = false;
		
		//이모티콘들 셋팅
		m_btnEmblem = GameObject.Find("G5_roulette_ui_dia_emblum");
		// Shows any emblems already earned when the screen opens.
		CheckGetEmblem();
	}
	//--------------------------------------------------------------
	public override void Clear()
	{
	}
	//--------------------------------------------------------------
	void RefreshLeftDart()
	{
		//남은 다트의 갯수에 따라서 켜준다.
		for( int i=0; i < MaxDart; ++i )
			mDarts[i].SetActiveRecursively( i < GlobalMyInfo.mDartCount);
		
		//먹은다트의 개수가 0이면 다시 남은 시간을 보여줘야 한다.
		if( GlobalMyInfo.mDartCount == 0 )
			mLeftTime.gameObject.SetActiveRecursively(true);
		else
			mLeftTime.gameObject.SetActiveRecursively(false);		
	}
	//--------------------------------------------------------------
	private float mCurRotSpeed = 2000.0f;
	/// <summary>
	/// Holds the shown won-item prefab so the next result can destroy it first.
	/// </summary>
	private GameObject GetItemObj = new GameObject();
	const float MaxRotSpeed = 2000.0f;
	public override void Update()
	{
		// The timer label is updated every frame, whatever the roulette state.
		UpdateDartTime();
		
		if( mState == State.Roll )
		{
			Quaternion localRot = mTarget.transform.localRotation;			
			Vector3 euler = localRot.eulerAngles;
			// Speed is in degrees per second, so at 2000 the wheel turns about 33 degrees in a 60
			// fps frame.
			euler.z += Time.deltaTime * mCurRotSpeed;
			localRot.eulerAngles = euler;
			mTarget.transform.localRotation = localRot;			
		}
		else if( mState == State.Stopping )
		{
			Quaternion localRot = mTarget.transform.localRotation;			
			Vector3 euler = localRot.eulerAngles;
			euler.z += Time.deltaTime * mCurRotSpeed;
			localRot.eulerAngles = euler;
			mTarget.transform.localRotation = localRot;
			
			// The switch to Stop happens on the first frame after StoppingPeriod has passed.
			if( mCurPeriod >= StoppingPeriod )
			{
				mState = State.Stop;
				mCurPeriod = 0;
				mCurRotSpeed = 0;
			}
			
			// Linear slowdown: after 1.0 of 2.0 seconds the speed is 2000 * (1 - 0.5) = 1000
			// degrees per second.
			mCurRotSpeed = MaxRotSpeed * ( 1 - mCurPeriod / StoppingPeriod );
		
			mCurPeriod += Time.deltaTime;				
		}
		else if( mState == State.Stop )
		{
			if( mCurPeriod >= StopPeriod )
			{
				// Runs while mState is still Stop, so RefreshButton leaves the buttons alone here;
				// the result panel's close button calls it again once the state is None.
				RefreshButton();
								
				mDart.SetActiveRecursively(false);
				mGet.SetActiveRecursively(true);
				// Removes the previous prize prefab before a new one is created under the result
				// panel.
				G5_OneLobby.inst.DestroyObj(GetItemObj);

				string desc = string.Format(StringMgr.GetDesc(70000078), StringMgr.GetName(mObtainedItemCode));		//축 획득 뿌려준다
				GameObject.Find("G5_rouletteGet_ui_txt_0").GetComponent<SpriteText>().Text = desc;
				// The prefab path is built from the won item code, so each item needs a matching
				// itemshop prefab.
				GetItemObj = G5_OneLobby.inst.CreateObj("UI_data/prefab/itemshop/itemshop_"+mObtainedItemCode,"G5_rouletteGet_ui_item",new Vector3(0,0,0));
							
				// A throw can finish an emblem, so this is checked after every result.
				CheckGetEmblem();
				mLeftTime.gameObject.SetActiveRecursively(true);
				mState = State.None;
			}
			
			mCurPeriod += Time.deltaTime;
		}
	}
	
	//--------------------------------------------------------------
	public override void NetworkUpdate(ref PACKET _ReceivedPacket)
	{
		// Only the three protocols below are handled; others are ignored.
		ushort wPtcl = _ReceivedPacket.GetPtcl();
		
		switch( wPtcl )
		{			
		case (ushort)PROTOCOL_ST.SC_ANS_DART_THROW_INFO:
			{
				ANS_DART_THROW_INFO EventPacket = new ANS_DART_THROW_INFO(ref _ReceivedPacket);
				
				// On a refused throw the wheel goes back to idle without a result, and the dart
				// display is rebuilt from the current count.
				if( EventPacket.AnsCode == (int)PROTOCOL_ST.ANS_DART_THROW_INFO.eANSCode.eAC_Error_NotEnoughDart ||	//다트가 부족해용!
					EventPacket.AnsCode == (int)PROTOCOL_ST.ANS_DART_THROW_INFO.eANSCode.eAC_Error_BanMember )		//핵유저입니당.
				{
					mState = State.None;
					mShootButton.SetActiveRecursively(false);
					RefreshButton();
					RefreshLeftDart();
				}
				else if( EventPacket.AnsCode == (int)PROTOCOL_ST.ANS_DART_THROW_INFO.eANSCode.eAC_Success || 
						 EventPacket.AnsCode == (int)PROTOCOL_ST.ANS_DART_THROW_INFO.eANSCode.eAC_Success_LuckyBonus ||
						 EventPacket.AnsCode == (int)PROTOCOL_ST.ANS_DART_THROW_INFO.eANSCode.eAC_Success_ToDayBonus ||
						 EventPacket.AnsCode == (int)PROTOCOL_ST.ANS_DART_THROW_INFO.eANSCode.eAC_Success_ToDayAndLuckyBonus
					)
				{
					//다트 카운트 갱신
					GlobalMyInfo.mDartCount = EventPacket.DartCount;
					
					GlobalMyInfo.mIsChargedDart = EventPacket.IsCharged;
					
					GlobalMyInfo.mServerTime = EventPacket.tmCurrent; 
					
					GlobalMyInfo.mDartThrowDate = EventPacket.tmLastDartDate; //다트 뿌린 시점 
					
					// Kept for the result panel, the prefab path and a later gift.
					mObtainedItemCode = (int)EventPacket.ObtainItemCode;
					
					GlobalMyInfo.DartDateDiff_Calc(); // 다트 남은 시간 계산
					
					// Coin and cash are requested again because the prize may change them.
					ST<G5_NetMgr>.inst().SendREQ_JUNGLE_COIN_INFO(); //바로 코인 세팅
					
					ST<G5_NetMgr>.inst().SendREQ_JUNGLE_CASH_INFO(); //바로 캐쉬 세팅
					
					// The item is applied locally only for a plain success; bonus answers apply
					// nothing here.
					if( EventPacket.AnsCode == (int)PROTOCOL_ST.ANS_DART_THROW_INFO.eANSCode.eAC_Success )
						GlobalMyInfo.ApplyItem((int)EventPacket.ObtainItemCode);
					
					// 이모티콘 
					GlobalMyInfo.m_nEmblemFromDartCount++;								
										
					//다트 카운트 표시
					RefreshBuyDartCount();
					
					mShootButton.SetActiveRecursively(false);					
					// The wheel keeps turning and Update slows it to a stop from here.
					mState = State.Stopping;
					mDart.SetActiveRecursively(true);
					
					
					//이쪽에서 붙여주자					
					for( int nIndex = 0; nIndex< 7; nIndex++)
					{
						// The dart is parented to the slot of the won item. If no code matches, it
						// stays where it was last parented.
						if( mItemCodes[nIndex] == mObtainedItemCode)
						{
							mDart.transform.parent = GameObject.Find("G5_roulette_ui_img_data_"+nIndex).transform;
							mDart.transform.localPosition = new Vector3(-0.4f,0,0);
							break;
						}
					}
					
					RefreshLeftDart();
					
					// Starts the StoppingPeriod count from zero.
					mCurPeriod = 0;
				}
				
				// Unlocks for every answer code, including ones not matched above, so another
				// throw can be sent.
				ST<G5_NetMgr>.inst().PacketUnLock( (ushort)PROTOCOL_ST.CS_REQ_DART_THROW_INFO );
			}
			break;
			
		case (ushort)PROTOCOL_ST.SC_ANS_BUY_DART:
			{
				ANS_BUY_DART EventPacket = new ANS_BUY_DART(ref _ReceivedPacket);

				// Coin shortage and full darts leave the screen as it was; only the packet is
				// unlocked.
				if( EventPacket.AnsCode == (int)PROTOCOL_ST.ANS_BUY_DART.eANSCode.eAC_NotEnoughCoin )
				{
					//캐쉬가 부족하대요.
				}
				else if( EventPacket.AnsCode == (int)PROTOCOL_ST.ANS_BUY_DART.eANSCode.eAC_MaxDart )
				{
					//다트가 다 찼대요			
				}
				else if( EventPacket.AnsCode == (int)PROTOCOL_ST.ANS_BUY_DART.eANSCode.eAC_Success )
				{
					GlobalMyInfo.mDartCount = EventPacket.DartCount;
					
					// The server's cash replaces the local value so the label matches after the
					// purchase.
					GlobalMyInfo.m_nCash = (int)EventPacket.JungleCash; 
					
					mBuy.SetActiveRecursively(false);
					mDart.SetActiveRecursively(false);
					
					RefreshButton();
					RefreshBuyDartCount();
					RefreshLeftDart();
				}
				
				ST<G5_NetMgr>.inst().PacketUnLock( (ushort)PROTOCOL_ST.CS_BUY_DART );
			}
			
			break;
			
		// Redraws counts, icons and buttons from GlobalMyInfo as it is now.
		case (ushort)PROTOCOL_ST.EVENT_SEND_DART_INFO_BY_SERVER:
			//다트 정보를 받은경우에는 무조건 리프레쉬
			RefreshBuyDartCount();
			RefreshLeftDart();
			RefreshButton();
			
			break;
		}
	}
	
	//Scene에 쓰이는 함수들
	public void G5_roulette_ui_bt_buy()
	{
		// Buying is blocked while the wheel spins or a result is pending.
		if( mState != State.None )
			return;
		
		if( GlobalMyInfo.mDartCount >= MaxDart )
		{
			// 더이상 다트를 구입할 수 없습니다.
			GlobalPopup.Popup( 70000104 );
		}
		else if( GlobalMyInfo.mDartCount != MaxDart )
		{			
			mBuy.SetActiveRecursively(true);
			// The panel offers enough darts to fill up: with 2 owned it proposes 3, costing 3
			// cash.
			mBuyDartCount =(byte)(MaxDart - GlobalMyInfo.mDartCount);
			RefreshBuyDartCount();
		}
	}
	
	
	//--------------------------------------------------------------
	private void RefreshBuyDartCount()
	{
		// Shows the picked count and its cost, then the player's current cash and coin.
		mDartCount.Text = "x"+mBuyDartCount;
		mBuyCash.Text = "x"+mBuyDartCount*DartCash;
		
		mMyCash.Text = string.Format("{0}",GlobalMyInfo.m_nCash);
		mMyCoin.Text = string.Format("{0}",GlobalMyInfo.m_nCoin);
	}
	
	private void RefreshButton()
	{		
		// Buttons are only changed while idle, so a spin's layout is not overwritten.
		if( mState == State.None )
		{
			m_roulette_color = mTarget.GetComponent<PackedSprite>().color;
			if( GlobalMyInfo.mDartCount == 0 )
			{
				mNoDart.SetActiveRecursively(true);
				mStart.SetActiveRecursively(false);
				
				// With no darts the start button is swapped for the no-dart sign and the wheel is
				// dimmed to half alpha.
				mTarget.GetComponent<PackedSprite>().SetColor(new Color(m_roulette_color .r,m_roulette_color.g,m_roulette_color.b,0.5f));
			}
			if( GlobalMyInfo.mDartCount > 0 )
			{
				mNoDart.SetActiveRecursively(false);
				mStart.SetActiveRecursively(true);
				// Restores the saved scale so the button starts at its normal size.
				mStart.transform.localScale = mStart_Scale;
				
				mTarget.GetComponent<PackedSprite>().SetColor(new Color(m_roulette_color .r,m_roulette_color.g,m_roulette_color.b,1.0f));
			}
		}
	}

	enum_DartTextState mDartTextState;
	public void UpdateDartTime()
	{
		// The text mode is recomputed each frame from the count, so only Ready or Counting are
		// chosen here.
		if( GlobalMyInfo.mDartCount > 0)
			mDartTextState = enum_DartTextState.enum_DartReady;
		else 
			mDartTextState = enum_DartTextState.enum_DartCounting;	
		
		switch (mDartTextState)
		{	
		case enum_DartTextState.enum_DartOffline:
			mLeftTime.Text = "offline";
			mLeftTime.SetColor(Color.red);
			break;
		case enum_DartTextState.enum_DartCounting:
			mLeftTime.SetColor(Color.white);
			// The cooldown is 3600 seconds counted from the last throw; with 3000 passed, 600
			// remain and the label shows 10:00.
			int nCoolTimeLeft = 3600 - GlobalMyInfo.mDartThrow_PassedTimeSec ;
			
			int nMinLeft = nCoolTimeLeft / 60;
			int nSecLeft = nCoolTimeLeft - nMinLeft * 60;
			
			mLeftTime.Text = string.Format("{0:00}:{1:00}",nMinLeft,nSecLeft);						
			// READY replaces the countdown only when exactly zero seconds are left.
			if(nCoolTimeLeft == 0)
			{
				mLeftTime.Text = "READY";
				mLeftTime.SetColor(Color.yellow);
			}
			break;
		case enum_DartTextState.enum_DartReady:
			// While darts are owned, icons and buttons are refreshed every frame.
			RefreshLeftDart();
			RefreshButton();
			mLeftTime.Text = "READY";
			mLeftTime.SetColor(Color.yellow);
			break;
		default:	//online
			break;
		}
	}
	
	//Scene 위임 함수 
	public void G5_rouletteBuy_ui_bt_end()
	{
		mBuy.SetActiveRecursively(false);
	}
	
	public void G5_rouletteBuy_ui_bt_buy()
	{
		//돈체크
		if(GlobalMyInfo.m_nCash < mBuyDartCount * DartCash)
		{
			//코인부족 리턴
			GlobalPopup.Popup(70000077);
			return;			
		}	
		else if( GlobalMyInfo.mDartCount >= MaxDart )
		{	//이중으로 체크.
			// 더이상 다트를 구입할 수 없습니다.
			GlobalPopup.Popup( 70000104 );
			return;
		}
		
		// When disconnected, a popup offers to leave through GoPrevScene.
		if (ST<G5_NetMgr>.inst ().IsConnectGameServer ()) {
			SendREQ_BUY_DART();
		} else {
			GlobalPopup.Popup( 70000121, ePopupStyle._JustClose, GoPrevScene );
		}
	}
	public void G5_roulette_ui_bt_start()
	{
		if( mState != State.None )
			return;
		
		// With no darts the start button does nothing.
		if( GlobalMyInfo.mDartCount == 0 )
		{
			return;
		}
		
		if (ST<G5_NetMgr>.inst ().IsConnectGameServer ()) {
			SetRollState();
		} else {
			GlobalPopup.Popup( 70000121, ePopupStyle._JustClose, GoPrevScene );
		}
	}
	
	public void SetRollState()
	{
		mState = State.Roll;
		// Icons are shown by the count, so the dart in flight is still drawn until the server
		// answers.
		for( int i=0; i < MaxDart; ++i )
		{
			mDarts[i].SetActiveRecursively( i < GlobalMyInfo.mDartCount);
		}		
		mDart.SetActiveRecursively(false);
		mStart.SetActiveRecursively(false);
		mNoDart.SetActiveRecursively(false);
		mShootButton.SetActiveRecursively(true);
		//이케 해줘야지 버튼의 크기가 이쁜 상태에서 시작한다...
		mShootButton.transform.localScale = mStop_Scale;
		mTarget.GetComponent<PackedSprite>().SetColor(new Color(m_roulette_color .r,m_roulette_color.g,m_roulette_color.b,1.0f));
		// Cleared so a failed throw has no leftover prize code.
		mObtainedItemCode = 0;
		// The cooldown label is hidden while spinning.
		mLeftTime.gameObject.SetActiveRecursively(false);
	}
	
	public void G5_rouletteBuy_ui_bt_up()
	{
		// Upper bound is the free dart slots: with 2 owned, the pick can go up to 3.
		if( mBuyDartCount < (byte)(MaxDart - GlobalMyInfo.mDartCount))
		{
			mBuyDartCount++;
			RefreshBuyDartCount();
		}
	}
	
	public void G5_rouletteBuy_ui_bt_down()
	{
		// At least one dart is always picked.
		if( mBuyDartCount > 1 )
		{
			mBuyDartCount--;
			RefreshBuyDartCount();
		}
	}
	
	public void G5_roulette_ui_bt_end()
	{
		// Leaving is only allowed while idle, so a spin can't be left half-finished.
		if( mState == State.None )
		{
			Debug.Log("Login.PrevScene");
			G5_OneLobby.inst.GoPrevScene();
		}
	}
	
	public void G5_roulette_ui_bt_stop()
	{
		ST<Util>.inst().Log("DART SHOOT!!  Count : " + GlobalMyInfo.mDartCount+",mState :"+mState);
		
		if (ST<G5_NetMgr>.inst ().IsConnectGameServer ()) {
			// Only a spinning wheel sends the throw; the server's answer starts the slowdown.
			if( mState == State.Roll )
				SendREQ_DART_THROW_INFO();
		} else {
			GlobalPopup.Popup( 70000121, ePopupStyle._JustClose, GoPrevScene );
		}
	}
	
	public void G5_rouletteGet_ui_bt_end()
	{
		mGet.SetActiveRecursively(false);
		RefreshButton();
	}
	
	public void G5_rouletteGet_ui_bt_share()
	{
		// The friend list calls OnFriendDown with the friend picked.
		ST<FriendList>.inst().Show( OnFriendDown );
		RefreshButton();
	}
	
	public void OnFriendDown(FriendInfo SelFriend)
	{
		// Returns without sending when the lobby's network popup check says so.
		if (G5_OneLobby.inst.IsPopup_by3GCheck ()) return;
		
		EVENT_SEND_DART_GIFT DartGift = new EVENT_SEND_DART_GIFT();
		DartGift.GiftNickName = SelFriend.Name;
		DartGift.GiftMemberNo = SelFriend.MemberNo;
		// Gifts the item from the last throw result.
		DartGift.GiftCode = (uint)mObtainedItemCode;
		ST<G5_NetMgr>.inst().SendEVENT_SEND_DART_GIFT(DartGift);
		
		//다트 선물 완료되었습니다. 하고 팝업을 띄운다.
		mGet.SetActiveRecursively(false);
		GlobalPopup.Popup(70000113);
	}
	
	//--------------------------------------------------------------
	//이모티콘.	
	private void RefreshCurEmb()
	{
		G5_OneLobby.inst.DestroyObj(mObtainedEmblem);
		
		// mCurEmb indexes the list built by CheckObtainEmblem; CheckGetEmblem sets it to 0 before
		// the first call.
		int nCode = GlobalMyInfo.mMyEmblems.mLastObtainedEmblems[mCurEmb].mCode;
		// The prefab is chosen by emblem code and its current level.
		mObtainedEmblem = G5_OneLobby.inst.CreateObj("UI_data/prefab/emblum/emblum_"+ nCode +"_"+GlobalMyInfo.GetEmblemLevel(nCode), m_btnEmblem.transform, new Vector3(-4.2f,0,-0.3f));
		
		// Clicks on the new emblem go, by method name, to G5_OneLobby.inst.
		mObtainedEmblem.GetComponent<UIButton>().scriptWithMethodToInvoke = G5_OneLobby.inst;
		mObtainedEmblem.GetComponent<UIButton>().methodToInvoke = "G5_roulette_ui_dia_emblum";
		
		string EmbName = GlobalMyInfo.GetEmblemNameString( nCode );
		string desc = GlobalMyInfo.GetEmblemDescString( nCode, true );
		
		GameObject.Find("G5_roulette_ui_emblumTxt0").GetComponent<SpriteText>().Text = EmbName;
		
		GameObject.Find("G5_roulette_ui_emblumTxt1").GetComponent<SpriteText>().Text = desc;
		
		G5_OneLobby.inst.CreateObj_KeepPos("effect_prefab/","g5_emblem_get");
	}	
	
	public void G5_roulette_ui_dia_emblum()
	{
		// Moves to the next emblem per click; with 2 emblems the second click reaches 2 and hides
		// the button.
		if( ++mCurEmb >= GlobalMyInfo.mMyEmblems.mLastObtainedEmblems.Count )
			m_btnEmblem.SetActiveRecursively(false);
		else
			RefreshCurEmb();
	}
	
	public void CheckGetEmblem()
	{
		// Rebuilds the just-obtained emblem list that the checks below read.
		GlobalMyInfo.mMyEmblems.CheckObtainEmblem();
		
		if (GlobalMyInfo.mMyEmblems.mLastObtainedEmblems.Count == 0)
		{
			m_btnEmblem.SetActiveRecursively(false);
		}
		else
		{
			m_btnEmblem.SetActiveRecursively(true);
			mCurEmb = 0;
			RefreshCurEmb();
			
			// Set only when at least one emblem was shown.
			GlobalMyInfo.m_bChangedEmblem = true;
		}
	}

	public void GoPrevScene( bool _temp )
	{
		// The state must be reset first, because G5_roulette_ui_bt_end leaves the scene only in
		// None.
		mState = State.None;
		G5_roulette_ui_bt_end();
	}
	
	public void SendREQ_DART_THROW_INFO()
	{
		ST<G5_NetMgr>.inst().SendREQ_DART_THROW_INFO();
	}
	
	public void SendREQ_BUY_DART()
	{
		// Sends the count picked in the buy panel; the answer is handled under SC_ANS_BUY_DART.
		ST<G5_NetMgr>.inst().SendREQ_BUY_DART(mBuyDartCount);
	}
}
