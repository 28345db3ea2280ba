/*
 * Shows the dungeon-clear result screen. Start fills in item counts, coins, the distance meters,
 * experience and the level icons once. Update then plays the reveal in a fixed order: level-up,
 * emblems, meter bar, distance count, coin effect and experience count. Each stage moves on with
 * mEffState+1 and resets mCount, and usually mCurFrame, so the next stage waits m_nDelay frames
 * before it starts. Two stages wait on outside input: the level-up popup's callback
 * OnLevelUpPopup, and emblem presses handled by G5_dunClear_ui_dia_emblum.
 */
using UnityEngine;

public class G5_OneLobbyDungeonResult : G5_OneLobbyBase
{
	private UIButton m_btnRePlay;

	private GameObject mCurLevelIcon;
	private GameObject mNextLevelIcon;

	private GameObject mCoinEff;

	private UIButton m_btnEmblem;
	private GameObject mObtainedEmblem;
	private int mCurEmb;
	private GameObject mEmblemEff;

	/// <summary>
	/// Stages run in declaration order because every advance is mEffState+1. NONE is not used here,
	/// and MAX has no case in Update, so reaching MAX ends the reveal.
	/// </summary>
	enum enumEffState
	{
		NONE = -1,
		LEVELUP,
		EMBLEM,
		METER,
		GRADETXT,
		COIN,
		EXP,
		MAX,
	}
	enumEffState mEffState = enumEffState.LEVELUP;

	int mCurFrame;
	/// <summary>
	/// Number of frames Update waits after mCurFrame is reset. Once past it, the current stage
	/// steps every frame until it resets the counter again.
	/// </summary>
	static int m_nDelay = 18;

	UIProgressBar mProgEXP;
	SpriteText mTxtEXP;
	SpriteText mTxtGrade;

	int m_nCurEXP;
	int m_nNextEXP;
	float m_fCurExpRate;
	float m_fIncExpRate;

	/// <summary>
	/// Caps the per-frame counting steps for distance and experience. After this many steps the
	/// count jumps to one below its target and finishes on the next step.
	/// </summary>
	static int m_nMaxTimeForCounting = 36;

	int mCount;

	int mCurGrade;
	int mNextGrade;

	GameObject mLevelUpEffect = null;

	UIProgressBar mProgMaxMeter;
	UIProgressBar mProgNowMeter;
	PackedSprite mSprMaxMeter;
	PackedSprite mSprNowMeter;
	/// <summary>
	/// Share of the meter bar that stands for the best distance. A run equal to the best fills 0.8
	/// of the bar.
	/// </summary>
	static float m_fMaxMeterProgValue = 0.8f;
	float m_fIncMeterRate;
	float m_fEndMeterRate;
	SpriteText mTxtRelativeRank;

	public override void Start()
	{
		m_btnRePlay = GameObject.Find("G5_dunClear_ui_bt_rePlay").GetComponent<UIButton>();
		m_btnRePlay.controlIsEnabled = true;

		// Slots 1, 3 and 5 show only when both the base item and its paired item are equipped.
		// Counts pad to two digits, so 5 shows as "x05".
		if( ST<G5_Item_Manager>.inst().m_IsLightningEquip )
		{
			GameObject.Find("G5_dunClear_ui_txt_item0").GetComponent<SpriteText>().Text = string.Format("x{0:00}",ST<G5_Item_Manager>.inst().m_LightningCount);
		}
		else
		{
			GameObject.Find("G5_dunClear_ui_img_item0").SetActiveRecursively(false);
		}

		if( ST<G5_Item_Manager>.inst().m_IsLightningEquip && ST<G5_Item_Manager>.inst().m_IsThunderBoltEquip )
		{
			GameObject.Find("G5_dunClear_ui_txt_item1").GetComponent<SpriteText>().Text = string.Format("x{0:00}",ST<G5_Item_Manager>.inst().m_ThunderBoltCount);
		}
		else
		{
			GameObject.Find("G5_dunClear_ui_img_item1").SetActiveRecursively(false);
		}

		if( ST<G5_Item_Manager>.inst().m_IsIceEquip )
		{
			GameObject.Find("G5_dunClear_ui_txt_item2").GetComponent<SpriteText>().Text = string.Format("x{0:00}",ST<G5_Item_Manager>.inst().m_IceCount);
		}
		else
		{
			GameObject.Find("G5_dunClear_ui_img_item2").SetActiveRecursively(false);
		}

		if( ST<G5_Item_Manager>.inst().m_IsIceEquip && ST<G5_Item_Manager>.inst().m_IsBlizzardEquip )
		{
			GameObject.Find("G5_dunClear_ui_txt_item3").GetComponent<SpriteText>().Text = string.Format("x{0:00}",ST<G5_Item_Manager>.inst().m_BlizzardCount);
		}
		else
		{
			GameObject.Find("G5_dunClear_ui_img_item3").SetActiveRecursively(false);
		}

		if( ST<G5_Item_Manager>.inst().m_IsFireEquip )
		{
			GameObject.Find("G5_dunClear_ui_txt_item4").GetComponent<SpriteText>().Text = string.Format("x{0:00}",ST<G5_Item_Manager>.inst().m_FireCount);
		}
		else
		{
			GameObject.Find("G5_dunClear_ui_img_item4").SetActiveRecursively(false);
		}

		if( ST<G5_Item_Manager>.inst().m_IsFireEquip && ST<G5_Item_Manager>.inst().m_IsMeteoEquip )
		{
			GameObject.Find("G5_dunClear_ui_txt_item5").GetComponent<SpriteText>().Text = string.Format("x{0:00}",ST<G5_Item_Manager>.inst().m_MeteoCount);
		}
		else
		{
			GameObject.Find("G5_dunClear_ui_img_item5").SetActiveRecursively(false);
		}



		// 코인
		GameObject.Find("G5_dunClear_ui_txt_coin").GetComponent<SpriteText>().Text = string.Format("x{0:00}",GlobalMyInfo.mLastObtained_Coin);

		GameObject objCoin = GameObject.Find("G5_dunClear_ui_img_coin");
		// With zero coins the icon is hidden, but its text was still set above.
		if( GlobalMyInfo.mLastObtained_Coin == 0 )
			objCoin.SetActiveRecursively(false);



		mProgMaxMeter = GameObject.Find("G5_dunClear_ui_prog_old").GetComponent<UIProgressBar>();
		mProgNowMeter = GameObject.Find("G5_dunClear_ui_prog_now").GetComponent<UIProgressBar>();
		mSprMaxMeter = GameObject.Find("G5_dunClear_ui_img_old").GetComponent<PackedSprite>();
		mSprNowMeter = GameObject.Find("G5_dunClear_ui_img_now").GetComponent<PackedSprite>();



		m_nCurEXP = GlobalMyInfo.m_nPrevExp;
		m_nNextEXP = GlobalMyInfo.mExp;

		// If the previous experience is higher than the current one, counting starts from 0.
		if( m_nCurEXP > m_nNextEXP )
			m_nCurEXP = 0;

		m_fCurExpRate = GlobalMyInfo.GetCurLevelRate();

		// The bar step spreads the rate difference over the number of count steps. Going from 100
		// to 150 gives a gap of 50, which is capped to 36, so each step adds a 36th of the
		// difference.
		int gap = m_nNextEXP - m_nCurEXP;
		if( gap > m_nMaxTimeForCounting )
			gap = m_nMaxTimeForCounting;
		m_fIncExpRate = (GlobalMyInfo.GetNextLevelRate() - m_fCurExpRate) / gap;

		mNextGrade = G5_BlockMgr.GetClearMeter();

		mProgEXP = GameObject.Find("G5_dunClear_ui_prog_grade0").GetComponent<UIProgressBar>();
		mTxtEXP = GameObject.Find("G5_dunClear_ui_txt_grade").GetComponent<SpriteText>();
		mTxtEXP.Text = string.Format( StringMgr.GetDesc(70000165),m_nCurEXP,GlobalMyInfo.GetNextLevelExp() );
		mTxtGrade = GameObject.Find("G5_dunClear_ui_txt_score").GetComponent<SpriteText>();

		mProgEXP.Value = m_fCurExpRate;


		int level = GlobalMyInfo.nLevel;
		mCurLevelIcon = G5_OneLobby.inst.CreateObj("UI_data/prefab/classicon/G5_classicon_"+level, "G5_dunClear_ui_prefab_grade0");

		int nextlevel;
		// At level 68 the next-level slot loads the same level-68 icon instead of level 69.
		if( level == 68 )
			nextlevel = level;
		else
			nextlevel = level+1;

		mNextLevelIcon = G5_OneLobby.inst.CreateObj("UI_data/prefab/classicon/G5_classicon_"+nextlevel, "G5_dunClear_ui_prefab_grade1");



		m_btnEmblem = GameObject.Find("G5_dunClear_ui_dia_emblum").GetComponent<UIButton>();
		m_btnEmblem.gameObject.SetActiveRecursively(false);


		// This must run before the meter rates below, because it may raise GlobalMyInfo.m_MaxMeter
		// to this run's distance. On a new best the end rate becomes exactly 0.8.
		SetMeterText();



		mProgMaxMeter.Value = m_fMaxMeterProgValue;
		mProgNowMeter.Value = 0.0f;
		// The bar fills in about 20 steps. A clear of 300 against a best of 600 gives an end rate
		// of 0.4 and a step of 0.02.
		m_fIncMeterRate = (float)G5_BlockMgr.GetClearMeter() / (float)GlobalMyInfo.m_MaxMeter*m_fMaxMeterProgValue / 20.0f;
		m_fEndMeterRate = (float)G5_BlockMgr.GetClearMeter() / (float)GlobalMyInfo.m_MaxMeter*m_fMaxMeterProgValue;

		// Marker offsets are fractions of the local x distance between the start and end star
		// markers.
		float fMeterWidth = GameObject.Find("G5_dunClear_ui_img_timeStar_end").transform.localPosition.x-GameObject.Find("G5_dunClear_ui_img_timeStar_start").transform.localPosition.x;
		Vector3 p; p = new Vector3();
		p = mSprMaxMeter.transform.localPosition;
		p.x += m_fMaxMeterProgValue*fMeterWidth;
		if( mSprMaxMeter != null )
			mSprMaxMeter.transform.localPosition = p;

		int iMaxScore = 0;
		// SetMeterText has already raised the best to at least this run's distance, so this picks
		// m_MaxMeter.
		if(GlobalMyInfo.m_MaxMeter >= G5_BlockMgr.GetClearMeter() )
			iMaxScore = GlobalMyInfo.m_MaxMeter;
		else
			iMaxScore = G5_BlockMgr.GetClearMeter();
		GameObject.Find("G5_dunClear_ui_txt_old").GetComponent<SpriteText>().Text = string.Format("{0}m",iMaxScore);

		Vector3 np; np = new Vector3();
		np = mSprNowMeter.transform.localPosition;
		float gmAsset = (float)GlobalMyInfo.m_MaxMeter;
		float mgmAsset = (float)G5_BlockMgr.GetClearMeter();

		// When the stored best is 0 the offset is skipped, which avoids a division by zero; the
		// marker stays at its start.
		if( gmAsset != 0 )
			np.x += mgmAsset/gmAsset*m_fMaxMeterProgValue*fMeterWidth;
		mSprNowMeter.transform.localPosition = np;

		GameObject.Find("G5_dunClear_ui_txt_now").GetComponent<SpriteText>().Text = string.Format("{0}m", G5_BlockMgr.GetClearMeter() );

		// A run that ties or beats the best hides the "now" marker and its bar, leaving only the
		// best shown.
		if( G5_BlockMgr.GetClearMeter() >= GlobalMyInfo.m_MaxMeter ) 
		{
			GameObject.Find("G5_dunClear_ui_img_now").SetActiveRecursively(false);
			mProgNowMeter.gameObject.SetActiveRecursively(false);
		}



		G5_OneLobby.inst.mMyInfo.SetJoyPotAni(JoyObjChar.Ani.Win);



		mEffState = enumEffState.LEVELUP;



		mTxtRelativeRank = GameObject.Find( "G5_dunClear_ui_txt_lv" ).GetComponent<SpriteText>();
		mTxtRelativeRank.gameObject.SetActiveRecursively( false );
		// Level types other than 0 hide the experience bar and the next-level icon and show the
		// raw experience number. They also show a rank line, formatted as a percentage for type 1
		// and as a position for type 2.
		if( GlobalMyInfo.m_LevelType != 0 )
		{
			mProgEXP.gameObject.SetActiveRecursively(false);
			mNextLevelIcon.gameObject.SetActiveRecursively(false);

			mTxtEXP.Text = string.Format("" + m_nCurEXP);

			mTxtRelativeRank.gameObject.SetActiveRecursively( true );
			if( GlobalMyInfo.m_LevelType == 1 )
			{
				mTxtRelativeRank.Text = string.Format("god.{0}%",  GlobalMyInfo.m_nRelativeClassRank);
			}
			else if( GlobalMyInfo.m_LevelType == 2 )
			{
				mTxtRelativeRank.Text = string.Format("no.{0}",  GlobalMyInfo.m_nRelativeClassRank);
			}
		}

		// Only when not connected to the game server: a popup shows once the stored offline coins
		// reach 999 and this run earned coins, and another once offline experience reaches 9999.
		if( ST<G5_NetMgr>.inst().IsConnectGameServer() == false )
		{
			if( GlobalMyInfo.m_nObtained_Offline_Coin >= 999 && GlobalMyInfo.mLastObtained_Coin > 0 )
				GlobalPopup.Popup( 70000099 );

			if( GlobalMyInfo.m_nObtained_Offline_Exp >= 9999 )
				GlobalPopup.Popup( 70000201 );
		}
	}

	/// <summary>
	/// Destroys the previous emblem object, then builds the one at mCurEmb from its code and
	/// GetEmblemLevel, placed under the emblem button at a fixed offset. Its click is routed by
	/// name to G5_OneLobby.inst.
	/// </summary>
	void RefreshCurEmb()
	{
		G5_OneLobby.inst.DestroyObj(mObtainedEmblem);

		int code = GlobalMyInfo.mMyEmblems.mLastObtainedEmblems[mCurEmb].mCode;

		mObtainedEmblem = G5_OneLobby.inst.CreateObj("UI_data/prefab/emblum/emblum_"+code+"_"+GlobalMyInfo.GetEmblemLevel(code), m_btnEmblem.transform, new Vector3(-4.2f, 0.0f, -0.3f));
		mObtainedEmblem.GetComponent<UIButton>().scriptWithMethodToInvoke = G5_OneLobby.inst;
		mObtainedEmblem.GetComponent<UIButton>().methodToInvoke = "G5_dunClear_ui_dia_emblum";

		string emblemTitle = GlobalMyInfo.GetEmblemNameString(code);

		string emblemDesc = GlobalMyInfo.GetEmblemDescString(code, true);

		GameObject.Find("G5_dunClear_ui_emblumTxt0").GetComponent<SpriteText>().Text = emblemTitle;

		GameObject.Find("G5_dunClear_ui_emblumTxt1").GetComponent<SpriteText>().Text = emblemDesc;

		mEmblemEff = G5_OneLobby.inst.CreateObj_KeepPos( "effect_prefab/", "g5_emblem_get" );
	}

	public void G5_dunClear_ui_dia_emblum()
	{
		// The code is read before the index moves on, so after the last emblem the guide opens for
		// the emblem that was just shown.
		int code = GlobalMyInfo.mMyEmblems.mLastObtainedEmblems[mCurEmb].mCode;

		if( ++mCurEmb >= GlobalMyInfo.mMyEmblems.mLastObtainedEmblems.Count )
		{
			m_btnEmblem.gameObject.SetActiveRecursively(false);
			ST<G5_GameGuideMgr>.inst().EmblemTypeGuideOpen( code );

			// Closes the emblem stage and resets the counters, so METER waits the full delay.
			mEffState = mEffState+1;
			mCurFrame = 0;
			mCount = 0;
		}
		else
		{
			RefreshCurEmb();
		}
	}

	/// <summary>
	/// Restores the normal animation, destroys each object this screen keeps a field for, and then
	/// forces a garbage collection.
	/// </summary>
	public override void Clear()
	{
		G5_OneLobby.inst.mMyInfo.SetJoyPotAni(JoyObjChar.Ani.Normal);

		G5_OneLobby.inst.DestroyObj(mCurLevelIcon);
		G5_OneLobby.inst.DestroyObj(mNextLevelIcon);
		G5_OneLobby.inst.DestroyObj(mCoinEff);
		G5_OneLobby.inst.DestroyObj(mObtainedEmblem);
		G5_OneLobby.inst.DestroyObj(mEmblemEff);
		G5_OneLobby.inst.DestroyObj(mLevelUpEffect);

		System.GC.Collect();
	}

	public override void Update()
	{
		// No case matches MAX, so once the reveal ends Update only advances mCurFrame.
		if( mEffState > enumEffState.MAX )
			return;

		++mCurFrame;
		if( mCurFrame < m_nDelay )
			return;

		switch( mEffState )
		{
		case enumEffState.LEVELUP:
			// The mCount guard makes this run once. After a level-up the stage waits for
			// OnLevelUpPopup, which is called when the popup closes below level 58 and directly
			// otherwise.
			if( mCount == 0 )
			{
				++mCount;
				if( GlobalMyInfo.m_bIsLeveUp )
				{
					if( GlobalMyInfo.nLevel < 58 )
						GlobalPopup.Popup( 70000120, ePopupStyle._JustClose, OnLevelUpPopup );
					else
						OnLevelUpPopup(true);

					ST<G5_GameGuideMgr>.inst().ShowGuide(GuideData.GuideType.PAY_ITEM_USE, false);
				}
				else
				{
					mEffState = mEffState+1;
					mCount = 0;
					mCurFrame = 0;
				}
			}
			break;

		case enumEffState.EMBLEM:
			if( mCount == 0 )
			{
				++mCount;

				// With no emblems the stage advances without resetting mCurFrame, so METER starts
				// on the next frame with no delay. With emblems, mCount stays 1 and the stage
				// waits for clicks.
				if( GlobalMyInfo.mMyEmblems.mLastObtainedEmblems.Count == 0 )
				{
					m_btnEmblem.gameObject.SetActiveRecursively(false);

					mEffState = mEffState+1;
					mCount = 0;
				}
				else
				{
					m_btnEmblem.gameObject.SetActiveRecursively(true);
					mCurEmb = 0;

					RefreshCurEmb();

					GlobalMyInfo.m_bChangedEmblem = true;
				}
			}
			break;

		case enumEffState.METER:
			if( mProgNowMeter.Value < m_fEndMeterRate )
			{
				mProgNowMeter.Value += m_fIncMeterRate;

				// The value is clamped so the last step lands exactly on the end rate.
				if( mProgNowMeter.Value > m_fEndMeterRate )
					mProgNowMeter.Value = m_fEndMeterRate;
			}
			else
			{
				mCurFrame = 0;
				mCount = 0;
				mEffState = mEffState+1;
			}
			break;

		case enumEffState.GRADETXT:
			// For a clear of 500, the text counts 1 to 36, then jumps to 499, shows 500, and the
			// stage advances on the following frame.
			if( mCount == m_nMaxTimeForCounting )
				mCurGrade = mNextGrade - 1;

			if( mCurGrade < mNextGrade )
			{
				++mCurGrade;
				mTxtGrade.Text = string.Format("{0:0000}m",mCurGrade);

				// The count sound plays on every other step.
				if( mCount % 2 == 0 && GlobalMyInfo.mSoundOn )
				{
					G5_OneLobby.inst.CreateObj("sound/g5_sound_count", G5_OneLobby.inst.transform);
				}

				++mCount;
			}
			else
			{
				mCurFrame = 0;
				mCount = 0;
				mEffState = mEffState+1;
			}
			break;

		case enumEffState.COIN:
			// This stage lasts one frame.
			if( GlobalMyInfo.mLastObtained_Coin != 0 )
			{
				mCoinEff = G5_OneLobby.inst.CreateObj("effect_prefab/ui_effect_coin", "G5_dunClear_ui_prefab_coin");
			}
			mCurFrame = 0;
			mCount = 0;
			mEffState = mEffState+1;
			break;

		case enumEffState.EXP:
			// The level-up effect spawns only on the first experience step.
			if( GlobalMyInfo.m_bIsLeveUp && mCount == 0 )
			{
				mLevelUpEffect = G5_OneLobby.inst.CreateObj_KeepPos("effect_prefab/", "g5_levelup");
			}


			// The same jump rule as the distance count, so a long gain finishes in at most 37
			// steps.
			if( mCount == m_nMaxTimeForCounting )
				m_nCurEXP = m_nNextEXP - 1;

			if( m_nCurEXP < m_nNextEXP )
			{
				m_fCurExpRate += m_fIncExpRate;
				++m_nCurEXP;

				// Level type 0 shows the bar and "current/next" text; other types show only the
				// number.
				if( GlobalMyInfo.m_LevelType == 0 )
				{
					mProgEXP.Value = m_fCurExpRate;

					mTxtEXP.Text = string.Format( StringMgr.GetDesc(70000165),m_nCurEXP,GlobalMyInfo.GetNextLevelExp() );
				}
				else
				{
					mTxtEXP.Text = string.Format( "" + m_nCurEXP );
				}

				++mCount;
			}
			else
			{
				mCurFrame = 0;
				mCount = 0;
				mEffState = mEffState+1;
			}
			break;
		}
	}

	public void G5_dunClear_ui_bt_rePlay()
	{
		G5_OneLobby.inst.DestroyObj(mLevelUpEffect);

		// The button is disabled so a second tap cannot switch scenes again.
		m_btnRePlay.controlIsEnabled = false;
		G5_OneLobby.inst.SetCurScene( G5_OneLobby.E_LOBBY_TYPE.WATING_NonStop );
	}

	public void SetMeterText()
	{
		int iClearMeter = G5_BlockMgr.GetClearMeter();
		// A new best stores the distance, shows the best badge, spawns fireworks in two ways and
		// reports the distance to the server.
		if( GlobalMyInfo.m_MaxMeter < iClearMeter )
		{
			GlobalMyInfo.m_MaxMeter = iClearMeter;
			GameObject.Find("G5_dunClear_ui_img_best").SetActiveRecursively(true);

			G5_OneLobby.inst.CreateObj("effect_prefab/g5_fireworks", G5_OneLobby.inst.GetCurDlg().transform );
			G5_OneLobby.inst.CreateObj_KeepPos( "effect_prefab/", "g5_fireworks" );

			ST<G5_NetMgr>.inst().SendREQ_UPDATE_DUNGEON_MAX_POINT( iClearMeter, 1 );
		}
		else
		{
			GameObject.Find("G5_dunClear_ui_img_best").SetActiveRecursively(false);
		}

		// The custom format pads and appends "m", so 42 shows as "0042m". The GRADETXT stage later
		// overwrites this text, because mTxtGrade points at the same object.
		GameObject.Find("G5_dunClear_ui_txt_score").GetComponent<SpriteText>().Text = string.Format("{0:0000m}", G5_BlockMgr.m_GameLib.m_ClearMeter_DG );

		ST<G5_GameGuideMgr>.inst().ShowGuide( GuideData.GuideType.PAY_ITEM_GIVE2, false );
	}

	/// <summary>
	/// The result is ignored, so any way the popup closes advances to EMBLEM with the counters
	/// reset.
	/// </summary>
	void OnLevelUpPopup( bool _bRet )
	{
		mEffState = mEffState+1;
		mCount = 0;
		mCurFrame = 0;
	}
}
