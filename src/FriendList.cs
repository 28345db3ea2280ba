/*
 * Shows the friend list as a paged scroll list. Show builds the list lazily, once, then displays
 * friends from startItem up to nextItem, reusing existing button slots. The next and previous
 * buttons move the window by ViewCount, and the nextItem setter keeps it at most MaxView wide.
 * Each friend button is named with its member number, which OnFriendDown parses back to find the
 * friend, hand it to the callback and hide the list.
 */
using UnityEngine;
using System;

public class FriendList
{
    public delegate void FriendDownCallBack(FriendInfo SelFriend);

    public static int ViewCount = 20;
    /// <summary>
    /// Largest span nextItem - startItem that the nextItem setter allows; beyond it, entries drop
    /// off the front.
    /// </summary>
    static int MaxView = 60;
    /// <summary>
    /// Divisor that turns 0–255 channel values into Unity's 0–1 Color range; for example, 230/255 ≈
    /// 0.90.
    /// </summary>
    static float max = 255;

    GameObject mListObj = null;
    UIScrollList mScrollList;
    public FriendDownCallBack mFriendDownCallBack = null;
    public int TotalFriendCount = 0;

    public FriendInfo SelectedFriend = null;

    GameObject objViewNext = null;
    GameObject objViewPrev = null;
    Transform tParent = null;
    /// <summary>
    /// Index in Friends.m_List of the first friend shown; friend i fills list slot i - startItem
    /// before the previous button is inserted.
    /// </summary>
    public int startItem = 0;
	
	int next = 0;
	/// <summary>
	/// Exclusive end of the shown window. Setting it pulls startItem forward when the window would
	/// exceed MaxView, clamps startItem at zero and caps the end at TotalFriendCount. For example,
	/// startItem 0 with value 80 gives startItem 20, so 60 friends show.
	/// </summary>
	public int nextItem {
		set{
		if (value - startItem > MaxView)
		{
			startItem = value - MaxView;
		}
		if (startItem < 0)
		{
			startItem = 0;
		}
		next = value;
		
		if (next > TotalFriendCount)
			next = TotalFriendCount;
		}
		get{
			return next;
		}
	}

    Color userColor = new Color(255f/max, 230f/max, 200f/max, 1f);
    Color grayColor = new Color(160f/max, 200f/max, 200f/max, 1f);

    bool mIsInitialize = false;

    ///**
    // * 초기데이터 로딩 
    // */
    void Initialize()
    {
        // The friend count is read only here, so it stays fixed until Clear forces a new
        // Initialize.
        TotalFriendCount = Friends.GetCount();
        UnityEngine.Debug.Log("TotalFriendCount :: " + TotalFriendCount);
        tParent = GameObject.Find("UIpanalmgr").transform;
        // Builds the list object once; it starts hidden and Show turns it on. The early return for
        // a missing UIScrollList leaves mIsInitialize false.
        if(mListObj == null)
        {
            mListObj = G5_OneLobby.inst.CreateObj_KeepPos("ui_data/prefab/scroll/", "G5_friend_ui_scrollList", tParent);
            mListObj.transform.localEulerAngles = Vector3.zero;
            mScrollList = mListObj.GetComponent<UIScrollList>();
            if (mScrollList == null)
            {
                ST<Util>.inst().Log("  GetComponent  mScrollList == null "); 
                return;
            }
            mScrollList.ClearList( true );
            startItem = 0;
            GameObject.Find( "G5_friend_ui_scrollList_end" ).GetComponent<UIButton>().scriptWithMethodToInvoke = G5_OneLobby.inst; 
          
            // 리스트가 생성된 후에는 list 를 꺼준다.
            mListObj.SetActiveRecursively( false );
        }
        mIsInitialize = true;
    }

    
    /// <summary>
    /// Resets paging, destroys the list object and clears mIsInitialize, so the next Show calls
    /// Initialize again.
    /// </summary>
    public void Clear()
    {
        Reset();
        if (mScrollList != null)
        {
            mScrollList = null;
        }
        G5_OneLobby.inst.DestroyObj_Immediately(mListObj);

		mIsInitialize = false;
    }

    public void Reset()
    {
		if (mScrollList != null)
		{
			mScrollList.ClearList( true );
		}
        startItem = 0;
		nextItem = 0;
    }

    /**
     * 버튼 생성
     * usr = true : 유저 , false : 서포터
     */
    GameObject CreateButton(byte isUser)
    {
        GameObject btn = null;

        // Creates a friend button, routes its press to OnFriendDown on G5_OneLobby.inst and
        // appends it to the list. It returns null without adding anything if the prefab lacks a
        // UIButton.
        btn = G5_OneLobby.inst.CreateObj("ui_data/prefab/scroll/G5_friend_ui_bt1",tParent);

        UIButton btn_script = btn.GetComponent<UIButton>();
        if (btn_script == null)
        {
            ST<Util>.inst().Log("  GetComponent  btn == null "); 
            return null;
        }
        btn_script.scriptWithMethodToInvoke = G5_OneLobby.inst;
        btn_script.methodToInvoke = "OnFriendDown";
        

        mScrollList.AddItem(btn);
 
        return btn;
    }


    /**
     * 리스트 업데이트(어떤 리스트 클릭했는지)
     * 
     */
    void ResetList()
    {
        // The navigation buttons are taken out without being destroyed, so the remaining slots
        // index friends from zero; they are added back at the end.
        if(objViewNext != null)
        {
            mScrollList.RemoveItem((IUIListObject)objViewNext.GetComponent(typeof(IUIListObject)), false);
        }
        
        if(objViewPrev != null)
        {
            mScrollList.RemoveItem((IUIListObject)objViewPrev.GetComponent(typeof(IUIListObject)), false);
        }

        // Existing slots are reused in order; ResetButton creates and appends a new button when it
        // is passed null.
        for(int i = startItem; i < nextItem; i++)
        {
            if(i >= TotalFriendCount) break;

            FriendInfo _friend = Friends.m_List[i];
            ResetButton(mScrollList.GetItem(i-startItem), _friend);
        }

        // Deletes surplus slots from the end; for example, when the window shrinks from 60 to 40
        // friends, slots 59 down to 40 are destroyed.
        for (int i = mScrollList.GetItemCount()-1; i >= nextItem - startItem; --i)
            mScrollList.RemoveItem(i, true);


        // The next button goes last, and only while friends remain past nextItem; it is created
        // once and then reused.
        if (nextItem < TotalFriendCount)
        {
            if(objViewNext == null)
            {
                objViewNext = G5_OneLobby.inst.CreateObj("ui_data/prefab/scroll/G5_friend_ui_bt_1", tParent);
                UIButton btnViewNext = objViewNext.GetComponent<UIButton>();
                if (btnViewNext == null)
                {
                    ST<Util>.inst().Log("  GetComponent  btnViewNext == null "); 
                    return;
                }
                btnViewNext.scriptWithMethodToInvoke = G5_OneLobby.inst;
                btnViewNext.methodToInvoke = "OnViewNext";
                Transform nextChild = btnViewNext.gameObject.transform.GetChild(0);
                if (nextChild.name == "G5_friend_ui_txt_name")
                {
                    nextChild.gameObject.GetComponent<SpriteText>().Text = StringMgr.GetDesc(70000247);
                }
            }
            mScrollList.AddItem(objViewNext);
        }

        // The previous button goes in at slot 0 whenever the window does not start at the first
        // friend.
        if (startItem > 0)
        {
            if (objViewPrev == null)
            {
                objViewPrev = G5_OneLobby.inst.CreateObj("ui_data/prefab/scroll/G5_friend_ui_bt_1", tParent);
                UIButton btnViewPrev = objViewPrev.GetComponent<UIButton>();
                if (btnViewPrev == null)
                {
                    ST<Util>.inst().Log("  GetComponent  btnViewPrev == null "); 
                    return;
                }
                btnViewPrev.scriptWithMethodToInvoke = G5_OneLobby.inst;
                btnViewPrev.methodToInvoke = "OnViewPrev";
                Transform prevChild = btnViewPrev.gameObject.transform.GetChild(0);
                if (prevChild.name == "G5_friend_ui_txt_name")
                {
                    prevChild.gameObject.GetComponent<SpriteText>().Text = StringMgr.GetDesc(70000246);
                }
			}
            mScrollList.InsertItem((IUIListObject)objViewPrev.GetComponent(typeof(IUIListObject)), 0);
        }
    }
    /**
     * 버튼리스트 리셋 
     * return  생성된 GameObject
     */
    public GameObject ResetButton(IUIListObject listObj, FriendInfo _friend)
    {
        GameObject btn = null;
        if(listObj == null)
        {
            btn = CreateButton(1);
        }
        else
        {
            btn = listObj.gameObject;
        }
        btn.SetActiveRecursively(true);

        UIButton btnInfo = btn.GetComponent<UIButton>();
        if (btnInfo == null)
        {
            ST<Util>.inst().Log("  GetComponent  btn == null "); 
            return null;
        }
        // The name carries the member number, which OnFriendDown parses back to look up the
        // friend, so it must stay numeric.
        btnInfo.name = _friend.MemberNo.ToString();
        
        for (int i = 0, n = btnInfo.gameObject.transform.GetChildCount(); i < n; i++)
        {
            Transform child = btnInfo.gameObject.transform.GetChild(i);

            if(child.name == "G5_friend_ui_txt_name")
            {
                child.gameObject.GetComponent<SpriteText>().color = userColor;
                child.gameObject.GetComponent<SpriteText>().Text = _friend.Name;
            }
            else if(child.name == "G5_friend_ui_img_photo")
            {
                string _url = fbUtil.get_PictureUrl(_friend.MemberNo);
                child.gameObject.GetComponent<WebImageLoader>().SetImagePath(_url);
            }
        }
		return btn;
    }
    /**
     * 화면에 표시
     * */
    public void Show(FriendDownCallBack pCallBack)
	{
        if (mIsInitialize != true)
        {
            Initialize();
        }

        // With no friends, a popup replaces the list and the callback is not stored.
        if(TotalFriendCount == 0)
        {
            GlobalPopup.Popup(70000193);
            return;
        }

        mFriendDownCallBack = pCallBack;
        // The first Show opens at 20 friends; later calls keep the last window.
        if (nextItem == 0)
        {
            nextItem = 20;
        }
        ResetList();	
        if (mListObj != null)
            mListObj.SetActiveRecursively(true);
	}
	
	/*
	 *	hide friends
	 */
	public void Hide()
	{
        ST<Util>.inst().Log("FriendList Hide()!!  " );

        if(mListObj != null)
            mListObj.SetActiveRecursively(false);
        SelectedFriend = null;
	}
	
	public void OnFriendDown()
	{	if (G5_OneLobby.inst.IsPopup_by3GCheck())
		{
			return;
		}
		
		IUIListObject ttt = mListObj.GetComponent<UIScrollList>().SelectedItem; 
        long lSelectedItem = 0;

        if(ttt == null)
        {
            ST<Util>.inst().Log("Select Wrong Object");
            SelectedFriend = null;
            return;
        }

        UIButton btnSelected = ttt.gameObject.GetComponent<UIButton>();
        
        ST<Util>.inst().Log("Select Object name:" + btnSelected.name + ", " + this.mListObj.GetComponent<UIScrollList>().SelectedItem.Index);
        
        // Items whose name is not a number are rejected, since the friend is found through the
        // member number in the name.
        if (Util.IsNumeric(btnSelected.name) == false)
        {
            ST<Util>.inst().Log("Select Worng Object:" + btnSelected.name);
            return;
        }

        lSelectedItem = Convert.ToInt64(btnSelected.name);
        
		ST<Util>.inst().Log("================ lSelectedItem :::: " + lSelectedItem);
        SelectedFriend = Friends.FindFriendFromMemberNo(lSelectedItem);
		
        if(SelectedFriend == null)
        {
            ST<Util>.inst().Log("Select Wrong Member");
            return;
        }

		if (mListObj == null)
		{
			ST<Util>.inst().Log("  GetComponent  mListObj == null "); 
			return;
		}

        mListObj.GetComponent<UIScrollList>().SelectedItem = null;
		
		ST<Util>.inst().Log("Select Friend: " + SelectedFriend.Name);

        /**
         * 실행
         */
        if (mFriendDownCallBack != null)
        {
            RunCallBack();
        }
    }
    /// <summary>
    /// Passes the selected friend to the callback, then hides the list, which sets SelectedFriend
    /// to null; callbacks must use their argument rather than read SelectedFriend afterwards.
    /// </summary>
    public void RunCallBack()
    {
        UnityEngine.Debug.Log("------ RunCallBack " + SelectedFriend.Name);
        if (mFriendDownCallBack == null) return;
        mFriendDownCallBack(SelectedFriend);

        /**
         * select된 리스트는 닫기
         */
        Hide();
    }
    /**
     * 리스트 spinRight
     */
    public void OnViewNext()
	{	if (G5_OneLobby.inst.IsPopup_by3GCheck())
		{
			return;
		}
		
        // Example: with the window at 0–60, Next sets nextItem to 80 and the setter moves
        // startItem to 20, so friends 20 to 79 show.
        nextItem += ViewCount;

        ResetList();
    }

    /**
     * 리스트 spinLeft
     */
    public void OnViewPrev()
	{	if (G5_OneLobby.inst.IsPopup_by3GCheck())
		{
			return;
		}
		
        // startItem must change before nextItem, since the setter reads it. For example, startItem
        // 20 becomes 0 with nextItem 60, while startItem 0 becomes -20 with nextItem 40, and the
        // setter then raises startItem back to 0.
        startItem -= ViewCount;
        
		nextItem   = startItem + MaxView;

        ResetList();
    }
}
