/*
 * Keeps per-guide state for 21 tutorial guides and decides when each may appear: as one page of a
 * shared guide panel, as a popup, or by handing off to G5_GuideMgr. The constructor builds one
 * MyGuide per index, each with its own bit flag. Initiailze must succeed before any panel-based
 * guide can show, because it finds the panel and its pages and then hides them. ShowGuide checks
 * the guide's open count against Max_Count, its mode mask and, for most guides, the map code. It
 * then shows the guide and counts it; once a guide hits its limit, SendGuideInfo sends the server
 * a bitmask of exhausted guides, and RecvdGuideInfo applies such a mask back. IsOpenGuide repeats
 * the shared checks without showing anything, and Save, Load and ResetData forward to every guide
 * in index order.
 */
using UnityEngine;
using System.IO;

public class G5_GameGuideMgr
{
	// constructer
	public G5_GameGuideMgr() {
		
		// One entry per guide index. The count 21 is also hardcoded in the loops and range checks
		// below, so flags use bits 0 to 20.
		m_Guides = new MyGuide[ 21 ];
		
		for( int i=0; i<21; i++ ) {
			
			m_Guides[ i ] = new MyGuide( DataManager.GetGuide( i ) );
			// Each guide owns one bit, so index 3 gets 8. These bits build the mask sent by
			// SendGuideInfo and read by RecvdGuideInfo.
			m_Guides[ i ].nGuideFlag = 1 << i;
		}
		
		m_IsOpen = false;
		m_IsInitialize = false;
	}
	
	/// <summary>
	/// Does nothing once it has succeeded. If the panel isn't found, it reports an error and leaves
	/// m_IsInitialize false, so a later call tries again; m_GuideChilds stays null in that case.
	/// </summary>
	public void Initiailze() {
		
		if( m_IsInitialize == true ) {
			return;
		}
		
		G5_OneLobby.inst.CreateObj_KeepPos( "UI_data/prefab/G5_panel/", "G5_play_guide", "UIpanalmgr_play" );
		
		// GameObject.Find returns only active objects, so the lookup depends on the panel being
		// active right after creation.
		m_GuideParent = GameObject.Find( "G5_play_guide" );
		
		if( m_GuideParent==null ) {
			
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR( "Guide Open Failed......" );
			
			return;
		}
		
		m_GuideChilds = new GameObject[ nChildsCount ];
		
		// Pages are found by name suffix 0 to nChildsCount-1; a name that isn't found leaves a
		// null slot. This lookup must come before the panel is hidden, because Find can't see
		// inactive objects.
		for( int i=0; i < nChildsCount; i++ ) {
			m_GuideChilds[ i ] = GameObject.Find( "G5_play_guide_ui_page" + i );
		}
		
		m_btnExit = GameObject.Find( "G5_play_guide_ui_bt_exit" );
		
		m_GuideParent.SetActiveRecursively( false );
		m_IsInitialize = true;
		
	}
	
	public void Close() {
		
		m_GuideParent.SetActiveRecursively( false );
	}
	
	/// <summary>
	/// Needs a successful Initiailze, since it dereferences every slot of m_GuideChilds.
	/// </summary>
	public void ChildsGuideOff() {
		
		for( int i=0; i < nChildsCount; i++ ) {
			
			m_GuideChilds[ i ].gameObject.SetActiveRecursively( false );
		}
	}
	
	/// <summary>
	/// Returns silently if the panel was never found. It activates the panel and all pages
	/// recursively, then hides the pages, so the caller can enable exactly one.
	/// </summary>
	public void BasicGuidePanelOpen() {
		
		if( m_GuideParent == null ) {
			return;
		}
		
		m_GuideParent.gameObject.SetActiveRecursively( true );
		ChildsGuideOff();
		
		m_IsOpen = true;
	}
	
	/// <summary>
	/// Adds the flags of exhausted guides; because the flags are distinct bits, adding equals OR.
	/// For example, guides 0 and 2 exhausted gives 1 + 4 = 5. Nothing is sent when no guide is
	/// exhausted.
	/// </summary>
	public void SendGuideInfo() {
		
		int temp = 0;
		
		for( int i=0; i<21; i++ ) {
			
			if( m_Guides[ i ].m_OpenCount >= m_Guides[ i ].m_GuideData.Max_Count ) {
				
				temp += m_Guides[ i ].nGuideFlag;
			}
		}
		
		if( temp == 0 )
			return;
		
		ST<G5_NetMgr>.inst().SendNOTIFY_GUIDE_VIEW( temp );
	}
	
	/// <summary>
	/// For each index, isolates bit i of nGuide; when it is set, it equals the guide's flag and the
	/// open count is raised to Max_Count. For example, nGuide 5 marks guides 0 and 2. Clear bits
	/// leave a guide unchanged, so counts are never lowered here.
	/// </summary>
	public void RecvdGuideInfo( int nGuide ) {
		
		for( int i=0; i<21; i++ ) {
			
			int temp = 1;
			temp <<= i;
			temp &= nGuide;
			
			if( m_Guides[ i ].nGuideFlag == temp ) {
				m_Guides[ i ].m_OpenCount = m_Guides[ i ].m_GuideData.Max_Count;
			}
		}
	}
	
	/// <summary>
	/// Returns true only when the guide was shown or its popup or hand-off was issued; only then is
	/// the open count advanced.
	/// </summary>
	public bool ShowGuide( GuideData.GuideType _eGuideType, bool _IsEmblem ) {
		
		// A missing panel blocks only non-emblem calls, so emblem calls from EmblemTypeGuideOpen
		// can pass before Initiailze.
		if( m_GuideParent == null && _IsEmblem == false ) {
			return false;
		}
		
		if( (int)_eGuideType < 0 || (int)_eGuideType >= 21 ) {
			
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR( "No Exist GuideType..." );
			return false;
		}
		
		int guideType = (int)_eGuideType;
		
		
		// Once a guide reaches Max_Count it is never shown again.
		if( m_Guides[ guideType ].m_OpenCount >= m_Guides[ guideType ].m_GuideData.Max_Count ) {
			return false;
		}
		
		// Open_Mode is a mask tested against the current mode; no shared bits means the guide is
		// not allowed in this mode.
		if( ( m_Guides[ guideType ].m_GuideData.Open_Mode & GlobalMyInfo.m_CurrentMode ) == 0 ) {
			return false;
		}
		
		switch( _eGuideType ) {
		
		case GuideData.GuideType.First_Guide:
		{
			// First_Guide skips the map checks and hands off directly.
			ST<G5_GuideMgr>.inst().ShowGuide( GuideData.GuideType.First_Guide );
		}			
		break;
		case GuideData.GuideType.BASIC_CONTROL:
		{
			// Only in Adventure mode must the current map code reach Open_Value1; for example,
			// with Open_Value1 30, map 25 returns false. Other modes skip this gate.
			if( GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure &&
				GlobalMyInfo.m_StageData.CurrentMapCode < m_Guides[ guideType ].m_GuideData.Open_Value1 ) {
				return false;
			}
			
			// Allows at most one showing per map: a match with the map recorded at the last
			// showing blocks a repeat.
			if( m_Guides[ guideType ].m_OpenedMapCode == GlobalMyInfo.m_StageData.CurrentMapCode ) {
				return false;
			}
						
			BasicGuidePanelOpen();
			
			// The page index is one less than the guide index.
			m_GuideChilds[ guideType - 1 ].gameObject.SetActiveRecursively( true );
			
			// Recording the map code is what makes the check above block a second showing on this
			// map.
			m_Guides[ guideType ].m_OpenedMapCode = (int)GlobalMyInfo.m_StageData.CurrentMapCode;
		}
		break;
		// Same gating and page choice as BASIC_CONTROL; the cases through CHAIN_USE differ only in
		// which page they enable.
		case GuideData.GuideType.BOMB_USE1:
		{ 
			if( GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure &&
				GlobalMyInfo.m_StageData.CurrentMapCode < m_Guides[ guideType ].m_GuideData.Open_Value1 ) {
				return false;
			}
			
			if( m_Guides[ guideType ].m_OpenedMapCode == GlobalMyInfo.m_StageData.CurrentMapCode ) {
				return false;
			}
			
			BasicGuidePanelOpen();
			
			m_GuideChilds[ guideType - 1 ].gameObject.SetActiveRecursively( true );
			
			m_Guides[ guideType ].m_OpenedMapCode = (int)GlobalMyInfo.m_StageData.CurrentMapCode;
		}
		break;
		case GuideData.GuideType.BOMB_USE2:
		{ 
			if( GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure &&
				GlobalMyInfo.m_StageData.CurrentMapCode < m_Guides[ guideType ].m_GuideData.Open_Value1 ) {
				return false;
			}
			
			if( m_Guides[ guideType ].m_OpenedMapCode == GlobalMyInfo.m_StageData.CurrentMapCode ) {
				return false;
			}
			
			BasicGuidePanelOpen();
			
			m_GuideChilds[ guideType - 1 ].gameObject.SetActiveRecursively( true );
			
			m_Guides[ guideType ].m_OpenedMapCode = (int)GlobalMyInfo.m_StageData.CurrentMapCode;
		}
		break;
		case GuideData.GuideType.DOUBLEBOARD_USE:
		{
			if( GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure &&
				GlobalMyInfo.m_StageData.CurrentMapCode < m_Guides[ guideType ].m_GuideData.Open_Value1 ) {
				return false;
			}
			
			if( m_Guides[ guideType ].m_OpenedMapCode == GlobalMyInfo.m_StageData.CurrentMapCode ) {
				return false;
			}
			
			BasicGuidePanelOpen();
			
			m_GuideChilds[ guideType - 1 ].gameObject.SetActiveRecursively( true );
			
			m_Guides[ guideType ].m_OpenedMapCode = (int)GlobalMyInfo.m_StageData.CurrentMapCode;
		}
		break;
		case GuideData.GuideType.TRIPLEBOARD_USE:
		{
			if( GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure &&
				GlobalMyInfo.m_StageData.CurrentMapCode < m_Guides[ guideType ].m_GuideData.Open_Value1 ) {
				return false;
			}
			
			if( m_Guides[ guideType ].m_OpenedMapCode == GlobalMyInfo.m_StageData.CurrentMapCode ) {
				return false;
			}
			
			BasicGuidePanelOpen();
			
			m_GuideChilds[ guideType - 1 ].gameObject.SetActiveRecursively( true );
			
			m_Guides[ guideType ].m_OpenedMapCode = (int)GlobalMyInfo.m_StageData.CurrentMapCode;
		}
		break;
		case GuideData.GuideType.CHAIN_USE:
		{
			if( GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure &&
				GlobalMyInfo.m_StageData.CurrentMapCode < m_Guides[ guideType ].m_GuideData.Open_Value1 ) {
				return false;
			}
			
			if( m_Guides[ guideType ].m_OpenedMapCode == GlobalMyInfo.m_StageData.CurrentMapCode ) {
				return false;
			}
			
			BasicGuidePanelOpen();
			
			m_GuideChilds[ guideType - 1 ].gameObject.SetActiveRecursively( true );
			
			m_Guides[ guideType ].m_OpenedMapCode = (int)GlobalMyInfo.m_StageData.CurrentMapCode;
		}
		break;
		case GuideData.GuideType.LIGHTNING_USE:
		{
			// Emblem guides have no Adventure map gate. With _IsEmblem true they hand off to
			// G5_GuideMgr, otherwise they open their panel page, and the map is recorded in both
			// cases.
			if( m_Guides[ guideType ].m_OpenedMapCode == GlobalMyInfo.m_StageData.CurrentMapCode ) {
				return false;
			}
			
			if( _IsEmblem == true ) {
				
				ST<G5_GuideMgr>.inst().ShowGuide( _eGuideType );
			}
			else if( _IsEmblem == false ) {
				
				BasicGuidePanelOpen();
				
				m_GuideChilds[ guideType - 1 ].gameObject.SetActiveRecursively( true );
			}
			
			m_Guides[ guideType ].m_OpenedMapCode = (int)GlobalMyInfo.m_StageData.CurrentMapCode;
		}
		break;
		case GuideData.GuideType.ICE_USE:
		{
			if( m_Guides[ guideType ].m_OpenedMapCode == GlobalMyInfo.m_StageData.CurrentMapCode ) {
				return false;
			}
			
			if( _IsEmblem == true ) {
				
				ST<G5_GuideMgr>.inst().ShowGuide( _eGuideType );
			}
			else if( _IsEmblem == false ) {
				
				BasicGuidePanelOpen();
				
				m_GuideChilds[ guideType - 1 ].gameObject.SetActiveRecursively( true );
			}
			
			m_Guides[ guideType ].m_OpenedMapCode = (int)GlobalMyInfo.m_StageData.CurrentMapCode;
		}
		break;
		case GuideData.GuideType.FIRE_USE:
		{
			if( m_Guides[ guideType ].m_OpenedMapCode == GlobalMyInfo.m_StageData.CurrentMapCode ) {
				return false;
			}
			
			if( _IsEmblem == true ) {
				
				ST<G5_GuideMgr>.inst().ShowGuide( _eGuideType );
			}
			else if( _IsEmblem == false ) {
				
				BasicGuidePanelOpen();
				
				m_GuideChilds[ guideType - 1 ].gameObject.SetActiveRecursively( true );
			}
			
			m_Guides[ guideType ].m_OpenedMapCode = (int)GlobalMyInfo.m_StageData.CurrentMapCode;
		}
		break;
case GuideData.GuideType.COMBO_USE:
{
			// COMBO_USE exists only as an emblem guide; a non-emblem call reports an error and
			// returns false without counting or recording the map.
			if( m_Guides[ guideType ].m_OpenedMapCode == GlobalMyInfo.m_StageData.CurrentMapCode ) {
				return false;
			}
		
			if( _IsEmblem == true ) {
			
				ST<G5_GuideMgr>.inst().ShowGuide( _eGuideType );
			}
			else if( _IsEmblem == false ) {
			
				ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR( "Error!! Only Emblem Guide..." );
				return false;
			}
		
			m_Guides[ guideType ].m_OpenedMapCode = (int)GlobalMyInfo.m_StageData.CurrentMapCode;
		}
		break;
case GuideData.GuideType.ITEM_MIX_USE:
{
			// ITEM_MIX_USE has no once-per-map check at all.
			if( _IsEmblem == true ) {
				
				ST<G5_GuideMgr>.inst().ShowGuide( _eGuideType );
			}
			else if( _IsEmblem == false ) {
				
				BasicGuidePanelOpen();
				
				// Here and in SCROLL_USE, the page index is the guide index minus two rather than
				// minus one.
				m_GuideChilds[ guideType - 2 ].gameObject.SetActiveRecursively( true );
			}
			
			m_Guides[ guideType ].m_OpenedMapCode = (int)GlobalMyInfo.m_StageData.CurrentMapCode;	
		}
		break;
		case GuideData.GuideType.SCROLL_USE:
		{ 
			if( GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure &&
				GlobalMyInfo.m_StageData.CurrentMapCode < m_Guides[ guideType ].m_GuideData.Open_Value1 ) {
				return false;
			}
			
			if( m_Guides[ guideType ].m_OpenedMapCode == GlobalMyInfo.m_StageData.CurrentMapCode ) {
				return false;
			}
			
			BasicGuidePanelOpen();
			
			m_GuideChilds[ guideType - 2 ].gameObject.SetActiveRecursively( true );
			
			m_Guides[ guideType ].m_OpenedMapCode = (int)GlobalMyInfo.m_StageData.CurrentMapCode;
		}
		break;
		case GuideData.GuideType.ENTER_JOYPOT:
		{
			// The Yes/No answer is handled by OnClosePopupEnterJoypot. The guide is counted when
			// the popup opens, whatever the answer.
			GlobalPopup.Popup( m_Guides[ guideType ].m_GuideData.Get_String_No,
							   ePopupStyle._YesNo,
							   OnClosePopupEnterJoypot );
		}
		break;
		
		case GuideData.GuideType.ENTER_NONSTOP:
		{	
			GlobalPopup.Popup( m_Guides[ guideType ].m_GuideData.Get_String_No,
							   ePopupStyle._YesNo,
							   OnClosePopupEnterNonstop );
		}
		break;
		case GuideData.GuideType.ENTER_MULTI:
		{
			GlobalPopup.Popup( m_Guides[ guideType ].m_GuideData.Get_String_No,
							   ePopupStyle._YesNo,
							   OnClosePopupEnterMulti );
		}
		break;
		
		case GuideData.GuideType.PAY_ITEM_USE:
		{ 
			// Shows only at exactly one level below Open_Value1; for example, Open_Value1 10 shows
			// at level 9 and at no other level.
			if( GlobalMyInfo.nLevel == m_Guides[ guideType ].m_GuideData.Open_Value1 - 1 ) {
				GlobalPopup.Popup( m_Guides[ guideType ].m_GuideData.Get_String_No );
			}
			else {
				return false;
			}
		}
		break;
		
		case GuideData.GuideType.PAY_ITEM_GIVE1:
		{
			// Players below m_LimitLevelForEquip never get item-give guides.
			if( GlobalMyInfo.nLevel < ST<G5_Global>.inst().m_LimitLevelForEquip ) {
				return false;
			}
			
			
			// Needs a level of at least Open_Value1-1, at least Open_Value2 consecutive losses,
			// and a match not against a friend.
			if( GlobalMyInfo.nLevel >= m_Guides[ guideType ].m_GuideData.Open_Value1 - 1 &&
				GlobalMyInfo.m_nContinuousLossCount >= m_Guides[ guideType ].m_GuideData.Open_Value2 &&
				GlobalMyInfo.m_IsFightToFriend == false ) {
				
				// An item grant request is sent, so a server connection is required. Offline, the
				// loss count is kept, so a later qualifying call can still trigger.
				if( ST<G5_NetMgr>.inst().IsConnectGameServer() == true ) {
					
					GlobalMyInfo.m_nContinuousLossCount = 0;
					
					// The message is the item name, a blank line, then the description. The popup
					// also gets an item shop prefab path keyed by the item number.
					string str = StringMgr.GetName( m_Guides[ guideType ].m_GuideData.Get_Item_No ) + "\n\n" + StringMgr.GetDesc( m_Guides[ guideType ].m_GuideData.Get_String_No );
					
					GlobalPopup.Popup( str, ("UI_data/prefab/itemshop/itemshop_" + m_Guides[ guideType ].m_GuideData.Get_Item_No) );
					// The guide index is sent as a byte; it fits because the index is below 21.
					ST<G5_NetMgr>.inst().SendREQ_GIVE_GUIDE_ITEM( (byte)guideType );
				}
				else {
					// 가이드도 받을 수 없고 보여주지도 않는다
					return false;
				}
			}
			else {
				return false;
			}
		}
		break;
		case GuideData.GuideType.PAY_ITEM_GIVE2:
		{
			if( GlobalMyInfo.nLevel < ST<G5_Global>.inst().m_LimitLevelForEquip ) {
				return false;
			}
			
			// Each call counts one play: a clear meter at or below Open_Value1 extends the streak,
			// a higher one resets it. Because the streak changes even on paths that return false,
			// calling this more than once per play miscounts.
			if( G5_BlockMgr.GetClearMeter() <= m_Guides[ guideType ].m_GuideData.Open_Value1 ) {
				
				GlobalMyInfo.m_ReachNot_StreakCount++;
			}
			else {
				GlobalMyInfo.m_ReachNot_StreakCount = 0;
			}
			
			// For example, with Open_Value2 3, three short runs in a row trigger it. The streak
			// resets only when the popup is actually shown.
			if( GlobalMyInfo.m_ReachNot_StreakCount >= m_Guides[ guideType ].m_GuideData.Open_Value2 ) {
				
				if( ST<G5_NetMgr>.inst().IsConnectGameServer() == true ) {
					
					string str = StringMgr.GetName( m_Guides[ guideType ].m_GuideData.Get_Item_No ) + "\n\n" + StringMgr.GetDesc( m_Guides[ guideType ].m_GuideData.Get_String_No );
					
					GlobalPopup.Popup( str, ("UI_data/prefab/itemshop/itemshop_" + m_Guides[ guideType ].m_GuideData.Get_Item_No) );
					
					GlobalMyInfo.m_ReachNot_StreakCount = 0;
					
					ST<G5_NetMgr>.inst().SendREQ_GIVE_GUIDE_ITEM( (byte)guideType );
				}
				else {
					// 가이드도 받을 수 없고 보여주지도 않는다
					return false;
				}
			}
			else {
				return false;
			}
		}
		break;
		case GuideData.GuideType.PAY_ITEM_GIVE3:
		{ 
			// Below the level limit, it still records the map and grade and clears the streak, so
			// tracking starts fresh once the player reaches the limit.
			if( GlobalMyInfo.nLevel < ST<G5_Global>.inst().m_LimitLevelForEquip ) {
				
				GlobalMyInfo.m_PrevMapCode = GlobalMyInfo.m_StageData.GetCurMap().MapCode;
				GlobalMyInfo.m_PrevMapGrade = GlobalMyInfo.m_StageData.GetCurMapGrade();
				GlobalMyInfo.m_SameGrade_StreakCount = 0;
				
				return false;
			}
			
			// An S grade, either for this clear or already stored for the map, ends the streak.
			if( ST<G5_Score_Manager>.inst().CalculateClearGrade() == MyMap.Grade.S || GlobalMyInfo.m_StageData.GetCurMapGrade() == MyMap.Grade.S ) {
				
				GlobalMyInfo.m_PrevMapCode = GlobalMyInfo.m_StageData.GetCurMap().MapCode;
				GlobalMyInfo.m_PrevMapGrade = GlobalMyInfo.m_StageData.GetCurMapGrade();
				GlobalMyInfo.m_SameGrade_StreakCount = 0;
				
				return false;
			}
			
			// If the map is the same as last time and the stored previous grade, as an integer, is
			// at least this clear's computed grade, the streak grows. Otherwise it restarts at 1,
			// counting this play.
			if( ( (int)GlobalMyInfo.m_PrevMapGrade >= (int)ST<G5_Score_Manager>.inst().CalculateClearGrade() ) && 
				GlobalMyInfo.m_PrevMapCode ==  GlobalMyInfo.m_StageData.GetCurMap().MapCode ) {
				
				++GlobalMyInfo.m_SameGrade_StreakCount;
			}
			else {
				GlobalMyInfo.m_SameGrade_StreakCount = 1;
			}
			
			// Previous values are stored only after the comparison, using the map's stored grade
			// rather than the computed clear grade.
			GlobalMyInfo.m_PrevMapCode = GlobalMyInfo.m_StageData.GetCurMap().MapCode;
			GlobalMyInfo.m_PrevMapGrade = GlobalMyInfo.m_StageData.GetCurMapGrade();
			
			// Here Open_Value1 is the streak threshold, whereas in the other give guides it is a
			// level or meter bound.
			if( GlobalMyInfo.m_SameGrade_StreakCount >= m_Guides[ guideType ].m_GuideData.Open_Value1 ) {
				
				if( ST<G5_NetMgr>.inst().IsConnectGameServer() == true ) {
					
					string str = StringMgr.GetName( m_Guides[ guideType ].m_GuideData.Get_Item_No ) + "\n\n" + StringMgr.GetDesc( m_Guides[ guideType ].m_GuideData.Get_String_No );

					GlobalPopup.Popup( str, ("UI_data/prefab/itemshop/itemshop_" + m_Guides[ guideType ].m_GuideData.Get_Item_No) );
					
					GlobalMyInfo.m_SameGrade_StreakCount = 0;
					
					ST<G5_NetMgr>.inst().SendREQ_GIVE_GUIDE_ITEM( (byte)guideType );
				}
				else {
					// 가이드도 받을 수 없고 보여주지도 않는다
					return false;
				}
			}
			else {
				return false;
			}
		}
		break;
		case GuideData.GuideType.JOYPOT_USE:
		{ 
			
			ST<G5_GuideMgr>.inst().ShowGuide( GuideData.GuideType.JOYPOT_USE );
		}
		break;
		default:
		
			// Reached by an index inside 0..20 that has no case above.
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR( "No Exist Guide!! Check parameter" );		
			return false;
		}
		
		// Only cases that end in break get here; every return false skips counting.
		m_Guides[ guideType ].m_OpenCount ++;
		
		// Reaching the limit sends the whole exhausted mask, not just this guide's bit.
		if( m_Guides[ guideType ].m_OpenCount >= m_Guides[ guideType ].m_GuideData.Max_Count ) {
			SendGuideInfo();
		}	
		
		return true;
	}
	
	/// <summary>
	/// On Yes, a connected client goes to the JOYPOT lobby; offline, it returns to MAIN and shows
	/// message 70000200. No does nothing.
	/// </summary>
	public void OnClosePopupEnterJoypot( bool bRet ) {
		
		if( bRet == true ) {
			
			if( ST<G5_NetMgr>.inst().IsConnectGameServer() == true ) {
				G5_OneLobby.inst.SetCurSceneSettingMainPrevScene( G5_OneLobby.E_LOBBY_TYPE.JOYPOT );
			}
			else {
				G5_OneLobby.inst.SetCurScene( G5_OneLobby.E_LOBBY_TYPE.MAIN );
				GlobalPopup.Popup( 70000200 );
			}
		}
	}
	
	/// <summary>
	/// The Nonstop and Multi handlers both switch to the MAIN lobby on Yes.
	/// </summary>
	public void OnClosePopupEnterNonstop( bool bRet ) {
		
		if( bRet == true ) {
			
			G5_OneLobby.inst.SetCurSceneSettingMainPrevScene( G5_OneLobby.E_LOBBY_TYPE.MAIN );
		}
	}
	
	public void OnClosePopupEnterMulti( bool bRet ) {
		
		if( bRet == true ) {
			
			G5_OneLobby.inst.SetCurSceneSettingMainPrevScene( G5_OneLobby.E_LOBBY_TYPE.MAIN );
		}
	}
	
	
	/// <summary>
	/// Matches _Code against Open_Value1 at fixed indices 7 to 15, skipping 12, in that order; the
	/// first match wins when values repeat. It returns the matched type even if ShowGuide then
	/// refuses, and NONE_GUIDE when nothing matches.
	/// </summary>
	public GuideData.GuideType EmblemTypeGuideOpen( int _Code ) {
		
		GuideData.GuideType guideType = GuideData.GuideType.NONE_GUIDE;
		
		if( _Code == m_Guides[ 7 ].m_GuideData.Open_Value1 ) {
			guideType = GuideData.GuideType.LIGHTNING_USE;
		}
		else if( _Code == m_Guides[ 8 ].m_GuideData.Open_Value1 ) {
			guideType = GuideData.GuideType.ICE_USE;
		}
		else if( _Code == m_Guides[ 9 ].m_GuideData.Open_Value1 ) {
			guideType = GuideData.GuideType.FIRE_USE;
		}
		else if( _Code == m_Guides[ 10 ].m_GuideData.Open_Value1 ) {
			guideType = GuideData.GuideType.COMBO_USE;
		}
		else if( _Code == m_Guides[ 11 ].m_GuideData.Open_Value1 ) {
			guideType = GuideData.GuideType.ITEM_MIX_USE;
		}		
		else if( _Code == m_Guides[ 13 ].m_GuideData.Open_Value1 ) {
			guideType = GuideData.GuideType.ENTER_JOYPOT;
		}
		else if( _Code == m_Guides[ 14 ].m_GuideData.Open_Value1 ) {
			guideType = GuideData.GuideType.ENTER_NONSTOP;
		}
		else if( _Code == m_Guides[ 15 ].m_GuideData.Open_Value1 ) {
			guideType = GuideData.GuideType.ENTER_MULTI;
		}
		
		if( guideType != GuideData.GuideType.NONE_GUIDE ) {
			ShowGuide( guideType, true );
		}

		return guideType;
	}

	/// <summary>
	/// Resets each guide in index order.
	/// </summary>
	public void ResetData() {
		for( int i = 0; i < m_Guides.Length; ++i )
		{
			m_Guides[i].ResetData();		
		}
		return;
	}
	
	/// <summary>
	/// Writes guides in index order; Load must read the same count in the same order to stay
	/// aligned.
	/// </summary>
	public void Save( BinaryWriter Bw ) {
		for( int i = 0; i < m_Guides.Length; ++i )
		{
			m_Guides[i].Save( Bw );		
		}
		return;
	}
	
	public void Load( BinaryReader Br ) {
		for( int i = 0; i < m_Guides.Length; ++i )
		{
			m_Guides[i].Load( Br );		
		}
		return;
	}
	
	/// <summary>
	/// Exit button handler. It is the only place that clears m_IsOpen; Close by itself leaves it
	/// set.
	/// </summary>
	public void G5_play_guide_ui_bt_exit()
	{
		m_IsOpen = false;
		Close();
		
		return;
	}
	
	/// <summary>
	/// Runs ShowGuide's range, count, mode and map checks with no side effects. It has no panel
	/// check, and the popup and item-give cases pass once the shared checks do, so a true result
	/// does not promise that ShowGuide will show.
	/// </summary>
	public bool IsOpenGuide(GuideData.GuideType _eGuideType)
	{
		if ((int) _eGuideType < 0 || (int) _eGuideType >= 21)
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("No Exist GuideType...");
			return false;
		}
		
		int guideType = (int) _eGuideType;
		
		if (m_Guides[guideType].m_OpenCount >= m_Guides[guideType].m_GuideData.Max_Count)
		{
			return false;
		}
		
		if ((m_Guides[guideType].m_GuideData.Open_Mode & GlobalMyInfo.m_CurrentMode) == 0)
		{
			return false;
		}
		
		switch (_eGuideType)
		{
		case GuideData.GuideType.First_Guide: break;
		//Board Guide
		case GuideData.GuideType.BASIC_CONTROL:
		{
			if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure &&
				GlobalMyInfo.m_StageData.CurrentMapCode < m_Guides[guideType].m_GuideData.Open_Value1)
			{
				return false;
			}
			
			if (m_Guides[guideType].m_OpenedMapCode == GlobalMyInfo.m_StageData.CurrentMapCode)
			{
				return false;
			}
			break;
		}
		case GuideData.GuideType.BOMB_USE1:
		{
			if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure &&
				GlobalMyInfo.m_StageData.CurrentMapCode < m_Guides[guideType].m_GuideData.Open_Value1)
			{
				return false;
			}
			
			if (m_Guides[guideType].m_OpenedMapCode == GlobalMyInfo.m_StageData.CurrentMapCode)
			{
				return false;
			}
			break;
		}
		case GuideData.GuideType.BOMB_USE2:
		{
			if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure &&
				GlobalMyInfo.m_StageData.CurrentMapCode < m_Guides[guideType].m_GuideData.Open_Value1)
			{
				return false;
			}
			
			if (m_Guides[guideType].m_OpenedMapCode == GlobalMyInfo.m_StageData.CurrentMapCode)
			{
				return false;
			}
			break;
		}
		case GuideData.GuideType.DOUBLEBOARD_USE:
		{
			if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure &&
				GlobalMyInfo.m_StageData.CurrentMapCode < m_Guides[guideType].m_GuideData.Open_Value1)
			{
				return false;
			}
			
			if (m_Guides[guideType].m_OpenedMapCode == GlobalMyInfo.m_StageData.CurrentMapCode)
			{
				return false;
			}
			break;
		}
		case GuideData.GuideType.TRIPLEBOARD_USE:
		{
			if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure &&
				GlobalMyInfo.m_StageData.CurrentMapCode < m_Guides[guideType].m_GuideData.Open_Value1)
			{
				return false;
			}
			
			if (m_Guides[guideType].m_OpenedMapCode == GlobalMyInfo.m_StageData.CurrentMapCode)
			{
				return false;
			}
			break;
		}
		case GuideData.GuideType.CHAIN_USE:
		{
			if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure &&
				GlobalMyInfo.m_StageData.CurrentMapCode < m_Guides[guideType].m_GuideData.Open_Value1)
			{
				return false;
			}
			
			if (m_Guides[guideType].m_OpenedMapCode == GlobalMyInfo.m_StageData.CurrentMapCode)
			{
				return false;
			}
			break;
		}
		
		//Emblem Guide
		case GuideData.GuideType.LIGHTNING_USE:
		{	
			if (m_Guides[guideType].m_OpenedMapCode == GlobalMyInfo.m_StageData.CurrentMapCode)
			{
				return false;
			}
			break;
		}
		case GuideData.GuideType.ICE_USE:
		{	
			if (m_Guides[guideType].m_OpenedMapCode == GlobalMyInfo.m_StageData.CurrentMapCode)
			{
				return false;
			}
			break;
		}
		case GuideData.GuideType.FIRE_USE:
		{	
			if (m_Guides[guideType].m_OpenedMapCode == GlobalMyInfo.m_StageData.CurrentMapCode)
			{
				return false;
			}
			break;
		}
		case GuideData.GuideType.COMBO_USE:
		{
			if (m_Guides[guideType].m_OpenedMapCode == GlobalMyInfo.m_StageData.CurrentMapCode)
			{
				return false;
			}
			break;
		}
		case GuideData.GuideType.ITEM_MIX_USE:
		{
			break;
		}
		case GuideData.GuideType.SCROLL_USE:
		{ 
			if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure &&
				GlobalMyInfo.m_StageData.CurrentMapCode < m_Guides[guideType].m_GuideData.Open_Value1)
			{
				return false;
			}
			
			if (m_Guides[guideType].m_OpenedMapCode == GlobalMyInfo.m_StageData.CurrentMapCode)
			{
				return false;
			}
			break;
		}
		case GuideData.GuideType.ENTER_JOYPOT: break;
		
		case GuideData.GuideType.ENTER_NONSTOP: break;
		case GuideData.GuideType.ENTER_MULTI: break;
		
		case GuideData.GuideType.PAY_ITEM_USE: break;
		
		case GuideData.GuideType.PAY_ITEM_GIVE1: break;
		case GuideData.GuideType.PAY_ITEM_GIVE2: break;
		case GuideData.GuideType.PAY_ITEM_GIVE3: break;
		
		case GuideData.GuideType.JOYPOT_USE: break;
			
		default:
			
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("No Exist Guide!! Check parameter");	
			return false;
		}
		return true;
	}

	public MyGuide[]	m_Guides;
	
	/// <summary>
	/// Panel root; it stays null until Initiailze finds it, and ShowGuide and BasicGuidePanelOpen
	/// test it.
	/// </summary>
	public GameObject	m_GuideParent;
	/// <summary>
	/// Panel pages indexed by page number, not by guide index.
	/// </summary>
	public GameObject[]	m_GuideChilds;
	public GameObject	m_btnExit;
	
	/// <summary>
	/// Set when the panel opens and cleared only by the exit handler.
	/// </summary>
	public bool			m_IsOpen;
	public bool 		m_IsInitialize;
	
	// panel count table
	public int nChildsCount = 11;
}
