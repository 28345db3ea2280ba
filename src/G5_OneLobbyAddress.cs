/*
 * Drives a region picker over a fixed hierarchy of address levels, each holding one region code in
 * m_AddressCodes. Start loads the saved codes from RankManager. It labels each level's button with
 * a region name, or with a placeholder string past the deepest saved level. Tapping a level button
 * fills the shared scroll list with the children of the level above it. Picking an entry stores
 * its code, hides the list and sets m_BtnChanged, so the next Update calls ResetButton to blank
 * and disable the levels below. OK only works once the chosen region has no children; it then
 * stores and sends the code.
 */
using UnityEngine;
using System.Collections.Generic;

public class G5_OneLobbyAddress : G5_OneLobbyBase
{
	public G5_OneLobbyAddress() : base()
	{
		Loading_Img.OffAll(8);

		m_btnOk = new UIButton();
		m_btnOk = GameObject.Find("G5_address_ui_bt_ok").GetComponent<UIButton>();
		m_RegionList = GameObject.Find("G5_address_ui_scrollList").GetComponent<UIScrollList>();
		m_RegionList.ClearList(true);
		
		// Slots below STATE get no button or text. Each button's object name is numbered with its
		// depth index minus one.
		for ( int i = (int)enumAddressDepth.STATE ; i < (int)enumAddressDepth.MAX_DEPTH ; ++i )
		{
			m_AddressBtn[i] = GameObject.Find("G5_address_ui_bt_date"+(i-1)).GetComponent<UIButton>();
			m_AddressText[i] =  m_AddressBtn[i].transform.GetChild(0).GetComponent<SpriteText>();
		}
		
		m_StringBtnCode[(int)enumAddressDepth.STATE] = 70000091;
		m_StringBtnCode[(int)enumAddressDepth.CITY] = 70000092;
		m_StringBtnCode[(int)enumAddressDepth.WARD] = 70000093;
		m_StringBtnCode[(int)enumAddressDepth.DONG] = 70000094;
		
		m_AddressCodes[(int)enumAddressDepth.NATION] = 1; // 대한민국
		m_BtnChanged= true;	
		
		for ( int i = 0 ; i < (int)enumAddressDepth.MAX_DEPTH ; ++i ) m_fScrollValue[i] = 0.0f;
	}
	
	~G5_OneLobbyAddress()
	{
		m_AddressBtn = null;
		m_AddressText = null;
		m_AddressCodes = null;
		m_StringBtnCode = null;
		m_fScrollValue = null;
		m_ScrollListData= null;
	}
	
	public override void Start()
	{
		RankManager.SetCurMaxDepth();
		// The deepest level RankManager reports becomes the current level, so it and every level
		// above it show region names.
		eScrollState = (enumAddressDepth)( RankManager.m_maxDepth - 1 );
		
		for ( enumAddressDepth eType = enumAddressDepth.STATE ; eType < enumAddressDepth.MAX_DEPTH ; ++eType )
		{
			m_AddressCodes[(int)eType] = RankManager.GetLocalCode(eType);
			
			if ( eType <= eScrollState ) m_AddressText[(int)eType].Text = DataManager.GetRegionName( m_AddressCodes[(int)eType] );
			else m_AddressText[(int)eType].Text = StringMgr.GetName( m_StringBtnCode[(int)eType] );
		}

		// Enables OK if the loaded region has no children, and blanks the level right below it.
		ResetButton();

	}
	
	public override void Update()
	{
		// m_BtnChanged starts true, so the first Update repeats ResetButton; after that it runs
		// once after each pick.
		if ( !m_BtnChanged ) return;
		
		m_BtnChanged = false;

		ResetButton();
	}
	
	public void G5_address_ui_bt_date0()
	{
		eScrollState = enumAddressDepth.STATE;
		SetScrollList();
	}
	public void G5_address_ui_bt_date1()
	{
		eScrollState = enumAddressDepth.CITY;
		SetScrollList();
	}
	public void G5_address_ui_bt_date2()
	{
		eScrollState = enumAddressDepth.WARD;
		SetScrollList();
	}
	public void G5_address_ui_bt_date3()
	{
		eScrollState = enumAddressDepth.DONG;
		SetScrollList();
	}
	
	void SetScrollList()
	{
		m_RegionList.gameObject.SetActiveRecursively(true);
		m_RegionList.ClearList(true);
		// Children come from the code one depth index above the level being chosen. If none are
		// found, the list is left shown but empty.
		m_ScrollListData = DataManager.GetChildRegion(m_AddressCodes[((int)eScrollState)-1]);
		if(m_ScrollListData.Count == 0)
		{
			return;
		}
		
		// Entries are added in the same order as m_ScrollListData, which OnAddressDown relies on
		// when it maps the selected index back to a code.
		foreach( int code in m_ScrollListData)
		{	
			GameObject item;
			
			item = G5_OneLobby.inst.CreateObj("UI_data/prefab/scroll/G5_adress_ui_bt_list" ,G5_OneLobby.inst.transform);
			item.transform.GetChild(0).GetComponent<SpriteText>().Text=""+DataManager.GetRegionName(code);
	        UIButton button = item.GetComponent<UIButton>();
	        // Taps on any entry go to the lobby's OnAddressDown, found by method name.
	        button.scriptWithMethodToInvoke = G5_OneLobby.inst;
	        button.methodToInvoke = "OnAddressDown";
	        m_RegionList.AddItem(item);
	        
		}
		
		// Restores the scroll position this level had when an entry was last picked from it.
		m_RegionList.Scorll(m_fScrollValue[(int)eScrollState]);
	}

	public void OnAddressDown()
	{
		if ( m_RegionList == null ) return;
		
		int index = m_RegionList.SelectedItem.Index;
		int iScrollValue = (int)eScrollState;
		if ( iScrollValue < 0 || iScrollValue  >= m_AddressCodes.Length ) return;
		
		// Saved per level so reopening the same level's list scrolls back to where the pick was
		// made.
		m_fScrollValue[iScrollValue] = m_RegionList.GetScrollValue();
		
		m_AddressCodes[iScrollValue] = m_ScrollListData[index];
		
		m_AddressText[iScrollValue].Text = DataManager.GetRegionName(m_AddressCodes[iScrollValue]);

		m_RegionList.ClearList(true);
		
		m_RegionList.gameObject.SetActiveRecursively(false);
		
		// Blanking the deeper levels is left to the next Update, through ResetButton.
		m_BtnChanged = true;
	}

	public void G5_address_ui_bt_ok()
	{
		// A region that still has children cannot be confirmed; the popup is shown and nothing is
		// stored.
		List<int >tempList = DataManager.GetChildRegion(m_AddressCodes[((int)eScrollState)]);
		if(tempList.Count != 0)
		{
			GlobalPopup.Popup(70000096);
			return;
		}

		if ( (int)eScrollState >= m_AddressCodes.Length )
		{
			DebugMessageMgr.Log("ERROR ::  G5_address_ui_bt_ok");
			return;
		}

		int newCode = m_AddressCodes[(int)eScrollState];
		// Only a changed code is stored. It is sent to the server when connected, and saved
		// locally otherwise.
		if(GlobalMyInfo.m_LocalInfo != newCode)
		{
			GlobalMyInfo.m_LocalInfo = newCode; 	
			if(ST<G5_NetMgr>.inst().IsConnectGameServer())
				ST<G5_NetMgr>.inst().SendREQ_SET_LOCAL_UPDATE(newCode); 
			else
				GlobalMyInfo.Save("LobbyAddress G5_address_ui_bt_ok()");
		}
		
		RankManager.SetCurMaxDepth();
	
		// The previous scene opens from the popup's close callback.
		GlobalPopup.Popup(70000097,ePopupStyle._JustClose, GoPrevScene);
	}
	
	void GoPrevScene(bool _result)
	{
		G5_OneLobby.inst.GoPrevScene();
	}
	
	public void ResetButton()
	{
		// OK is enabled only when the current region is a leaf.
		bool toOk = (DataManager.GetChildRegion(m_AddressCodes[((int)eScrollState)]).Count == 0 );
		m_btnOk.controlIsEnabled = toOk;

		// Stops at DONG, the last level. Example: at CITY with children, WARD's code becomes 0 and
		// its button is enabled with the placeholder, while DONG is disabled. At CITY with no
		// children, OK is enabled and WARD is disabled.
		if ( eScrollState+1 < enumAddressDepth.STATE || eScrollState >= enumAddressDepth.DONG ) return;
		
		int iNextBtn = (int)eScrollState+1;
		
		m_AddressCodes[iNextBtn] = 0;
		m_AddressText[iNextBtn].Text = StringMgr.GetName( m_StringBtnCode[iNextBtn] );
		m_AddressBtn[iNextBtn].controlIsEnabled = !toOk;


		// Deeper levels only get their placeholder text and a disabled button; their stored codes
		// are not zeroed here.
		for ( int i = iNextBtn+1 ; i < (int)enumAddressDepth.MAX_DEPTH ; ++i )
		{
			m_AddressText[i].Text = StringMgr.GetName( m_StringBtnCode[i] );
			m_AddressBtn[i].controlIsEnabled = false;
		}
	}
	
	// object
	UIButton m_btnCancel;
	UIButton m_btnOk;
	UIButton[] m_AddressBtn = new UIButton[(int)enumAddressDepth.MAX_DEPTH];
	SpriteText[] m_AddressText = new SpriteText[(int)enumAddressDepth.MAX_DEPTH];
	/// <summary>
	/// Region code per depth. Index 0 is preset in the constructor; the rest come from RankManager
	/// or list picks, and 0 marks a level blanked by ResetButton.
	/// </summary>
	int[] m_AddressCodes = new int[(int)enumAddressDepth.MAX_DEPTH];
	int[] m_StringBtnCode = new int[(int)enumAddressDepth.MAX_DEPTH];
	float[] m_fScrollValue = new float[(int)enumAddressDepth.MAX_DEPTH];
	
	UIScrollList m_RegionList;
	enumAddressDepth eScrollState;
	bool m_BtnChanged = true;
	/// <summary>
	/// Codes listed in the open scroll list, index-aligned with its items.
	/// </summary>
	List<int> m_ScrollListData = null;
}
