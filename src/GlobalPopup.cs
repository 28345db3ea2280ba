/*
 * Shows one system popup at a time from a FIFO queue of PopupInfo entries. initialize must run
 * first: it creates the popup prefab, caches its text fields and yes, no and close buttons by
 * scene name, hides it and records its starting position. Every Popup overload builds an entry,
 * enqueues it and calls ShowFirstPopup, which displays the queue head only while the popup is
 * hidden. All overloads except Popup(string, string) drop text that is already queued. Yes, No and
 * Click close the head through OnClose, which dequeues it, runs its callback and shows the next
 * entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// ============================================================================================ //
public static class GlobalPopup
{
    /// <summary>
    /// The active state of m_btnPopup's object is the single visibility flag; ShowFirstPopup,
    /// Popup(string, string) and IsVisible all read it.
    /// </summary>
    static UIButton m_btnPopup, m_btnYes, m_btnNo, m_btnCancel;
    static SpriteText mText,mPrefabText;
    static Transform mPrefabParent;
    static GameObject mPrefabObj;
    /// <summary>
    /// The entry most recently displayed, which is the queue head while it is on screen; OnClose
    /// reads its callback after dequeuing.
    /// </summary>
    static PopupInfo mCurPopup;

    /// <summary>
    /// The displayed entry stays in the queue until OnClose, so duplicate-text checks also match
    /// the popup currently showing.
    /// </summary>
    static Queue<PopupInfo> mPopups = new Queue<PopupInfo>() ;

    /// <summary>
    /// Captured in initialize and reused as the local position of each shown popup; only its z
    /// component is ever overridden.
    /// </summary>
    static Vector3 FirstPos = new Vector3() ;


    static public void initialize()
    {
        GameObject gameobject = G5_OneLobby.inst.CreateObj_KeepPos(
                                    "UI_data/prefab/G5_panel/" ,
                                    "G5_sistemPopup" , "UIpanalmgr" );

        // A failed creation returns before any reference is cached, so every other member depends
        // on this succeeding.
        if ( gameobject == null ) return;
        m_btnPopup = gameobject.GetComponent<UIButton>();
        m_btnPopup.methodToInvoke = "G5_sistemPopup";

        mText       = GameObject.Find( "G5_sistemPopup_txt" ).GetComponent<SpriteText>() ;
        mPrefabText = GameObject.Find("G5_sistemPopup_txt2").GetComponent<SpriteText>();
        mPrefabParent = GameObject.Find("G5_sistemPopup_img").transform;
        m_btnYes    = GameObject.Find("G5_sistemPopup_ui_bt_ok").GetComponent<UIButton>();
        m_btnNo     = GameObject.Find("G5_sistemPopup_ui_bt_no").GetComponent<UIButton>();
        m_btnCancel = GameObject.Find("G5_sistemPopup_ui_bt_end").GetComponent<UIButton>();


        // Hidden only after the Find lookups above, because GameObject.Find does not return
        // inactive objects.
        m_btnPopup.gameObject.SetActiveRecursively(false);

        FirstPos = gameobject.transform.position ;
    }


    // 상위로 switch 하면서 호출 해 주세요 
    static public void SetMyParent( string _strParent )
    {
        // The parent is looked up by name, so that object must exist and be active when this is
        // called.
        m_btnPopup.transform.parent = GameObject.Find(_strParent).transform;
    }
    // ============================================================================================ //
    static void ShowFirstPopup( float _Z )
    {
        // The z override below runs even when the inner call returned early, so a popup already on
        // screen is moved to _Z.
        ShowFirstPopup();

        Vector3 v = new Vector3() ;
        v = FirstPos ;
        v.z = _Z ;
        m_btnPopup.transform.localPosition = v ;

    }
    // ============================================================================================ //
    static void ShowFirstPopup( )
    {
        // An entry added while another is visible simply waits; OnClose calls back here to display
        // it.
        if(mPopups.Count == 0)
        {
            ST<Util>.inst().Log("ShowFirstPopup but if (mPopups.Count == 0) return ");
            return;
        }

        if ( m_btnPopup.gameObject.active == true )
        {
            ST<Util>.inst().Log("ShowFirstPopup but if (m_btnPopup.gameObject.active == true) return ");
            return;
        }

        // Peek rather than Dequeue keeps the entry queued until OnClose removes it.
        mCurPopup = mPopups.Peek();
        Loading_Img.OffAll(28);
        m_btnPopup.gameObject.SetActiveRecursively(true);

        // Plain entries use the first text field. Prefab entries use the second one and
        // instantiate the prefab under the image parent, storing it in mPrefabObj for OnClose to
        // destroy.
        if ( mCurPopup.mPrefab == null )
        {
            mText.gameObject.SetActiveRecursively(true);
            mPrefabText.gameObject.SetActiveRecursively(false);
            mText.Text = mCurPopup.mText;
        }
        else
        {
            mText.gameObject.SetActiveRecursively(false);
            mPrefabText.gameObject.SetActiveRecursively(true);
            mPrefabObj = G5_OneLobby.inst.CreateObj(mCurPopup.mPrefab, mPrefabParent);
            mPrefabText.Text = mCurPopup.mText;
        }
        ST<Util>.inst().Log("PopUp:::CurLobby : " + G5_OneLobby.inst.mCurLobby + "\n text ::::" + mCurPopup.mText);

        // _JustClose shows only the close button and _YesNo shows yes and no; any other style
        // leaves the buttons as the previous popup set them.
        switch(mCurPopup.mStyle)
        {
            case ePopupStyle._JustClose:
                {
                    m_btnYes.gameObject.SetActiveRecursively(false);
                    m_btnNo.gameObject.SetActiveRecursively(false);
                    m_btnCancel.gameObject.SetActiveRecursively(true);
                }
                break;
            case ePopupStyle._YesNo:
                {
                    m_btnYes.gameObject.SetActiveRecursively(true);
                    m_btnNo.gameObject.SetActiveRecursively(true);
                    m_btnCancel.gameObject.SetActiveRecursively(false);
                }
                break;
        }

        // The null check means an entry's item object is created at most once, even if the entry
        // reaches this point again.
        if(mCurPopup.mStrGetItem != null && mCurPopup.mGetItemObj == null)
        {
            mCurPopup.mGetItemObj = G5_OneLobby.inst.CreateObj(mCurPopup.mStrGetItem, "G5_sistemPopup_ui_itme");
        }


        // In the GAME lobby the popup is pushed to z = 10; elsewhere it returns to FirstPos
        // unchanged.
        if( G5_OneLobby.E_LOBBY_TYPE.GAME == G5_OneLobby.inst.mCurLobby )
        {
            Vector3 v = new Vector3() ;
            v = FirstPos ;
            v.z = 10f ;
            m_btnPopup.transform.localPosition = v ;
        }
        else
        {
            m_btnPopup.transform.localPosition = FirstPos ;
        }
    }
    // ============================================================================================ //

    static public void Popup(string strText, ePopupStyle _Style, PopupInfo.OnCloseCallBack fOnCloseCallBack)
    {
        // Identical text already in the queue, including the visible popup, is only logged; the
        // new style and callback are discarded.
        foreach(PopupInfo info in mPopups.ToArray())
        {
            if(info.mText == strText)
            {
                ST<Util>.inst().Log("already popup" + strText);

                return;
            }
        }

        PopupInfo info_ = new PopupInfo();
        info_.mText = strText;
        info_.mStyle = _Style;
        info_.mOnCloseCallBack = fOnCloseCallBack;

        mPopups.Enqueue(info_);
        ShowFirstPopup();
    }

    static public void Popup(int nStrCode, ePopupStyle _Style, PopupInfo.OnCloseCallBack fOnCloseCallBack)
    {
        // Name and description are joined only as present. For example, name "A" with an empty
        // description gives "A\n", and an empty name with description "B" gives "B". The other int
        // overloads always insert "\n".
        string name = StringMgr.GetName(nStrCode);
        string desc = StringMgr.GetDesc(nStrCode);
        string str = string.Empty;
        if (name.Length != 0)
        {
            str = str + name + "\n";
        }
        if (desc.Length != 0)
        {
            str += desc;
        }
        GlobalPopup.Popup(str, _Style, fOnCloseCallBack);
    }

    static public void Popup(string strText, string strPrefab, ePopupStyle _Style, PopupInfo.OnCloseCallBack fOnCloseCallBack)
    {
        foreach (PopupInfo info in mPopups.ToArray())
        {
            if (info.mText == strText)
            {
                ST<Util>.inst().Log("already popup" + strText);
                return;
            }
        }

        PopupInfo info_ = new PopupInfo();
        info_.mText = strText;
        info_.mPrefab = strPrefab;
        info_.mStyle = _Style;
        info_.mOnCloseCallBack = fOnCloseCallBack;
        mPopups.Enqueue(info_);
        ShowFirstPopup();
    }

    static public void Popup(int nStrCode, string strPrefab, ePopupStyle _Style, PopupInfo.OnCloseCallBack fOnCloseCallBack)
    {
        // Unlike Popup(int, style, callback), the newline is always inserted, so identical codes
        // can yield different texts for the duplicate check.
        string strText = StringMgr.GetName(nStrCode) + "\n" + StringMgr.GetDesc(nStrCode);
        GlobalPopup.Popup(strText, strPrefab, _Style, fOnCloseCallBack);
    }

    static public void Popup(string strText)
    {
        foreach (PopupInfo info in mPopups.ToArray())
        {
            if (info.mText == strText)
            {
                ST<Util>.inst().Log("already popup" + strText);

                return;
            }
        }

        PopupInfo info_ = new PopupInfo();
        info_.mText = strText;

        mPopups.Enqueue(info_);
        ShowFirstPopup();
    }

    static public void Popup(int nStrCode , ePopupStyle _Style , float _Z , PopupInfo.OnCloseCallBack fOnCloseCallBack)
    {
        // Same queue path as the string overloads, except that the result is positioned at _Z via
        // ShowFirstPopup(float).
        string strText = StringMgr.GetName(nStrCode) + "\n" + StringMgr.GetDesc(nStrCode);

        foreach (PopupInfo info in mPopups.ToArray())
        {
            if (info.mText == strText)
            {
                ST<Util>.inst().Log("already popup" + strText);

                return;
            }
        }

        PopupInfo info_ = new PopupInfo();
        info_.mText = strText;
        info_.mStyle = _Style;
        info_.mOnCloseCallBack = fOnCloseCallBack;

        mPopups.Enqueue(info_);
        ShowFirstPopup( _Z );
    }


    /// <summary>
    /// No close callback is attached, so closing this popup only advances the queue.
    /// </summary>
    static public void Popup(string strText, ePopupStyle _Style, float _Z)
    {
        foreach (PopupInfo info in mPopups.ToArray())
        {
            if (info.mText == strText)
            {
                ST<Util>.inst().Log("already popup" + strText);

                return;
            }
        }

        PopupInfo info_ = new PopupInfo();
        info_.mText = strText;
        info_.mStyle = _Style;

        mPopups.Enqueue(info_);
        ShowFirstPopup(_Z);
    }

    /// <summary>
    /// Builds the same name-newline-description text from StringMgr's test tables and goes through
    /// the duplicate-checked Popup(string).
    /// </summary>
    static public void Popup_test(int nIndex)
    {
        string strText = StringMgr.GetName_test(nIndex) + "\n" + StringMgr.GetDesc_test(nIndex);
        Popup(strText);
    }

    static public void Popup(int nStrCode)
    {
        string strText = StringMgr.GetName(nStrCode) + "\n" + StringMgr.GetDesc(nStrCode);
        Popup(strText);
    }

    static public void Popup(int nStrCode,ePopupStyle _Style, float _Z )
    {
        string strText = StringMgr.GetName(nStrCode) + "\n" + StringMgr.GetDesc(nStrCode);

        Popup( strText , _Style , _Z);
    }


    static public void Popup(string strText, string strItemPrefab)
    {
        // This overload skips the duplicate check. The root is restored to its prior state before
        // ShowFirstPopup, so the visibility test there still sees the original state.
        bool bWasActive = m_btnPopup.gameObject.active;
        if (!bWasActive) m_btnPopup.gameObject.SetActiveRecursively(true);

        PopupInfo info_ = new PopupInfo();
        info_.mText = strText;
        info_.mStrGetItem = strItemPrefab;

        mPopups.Enqueue(info_);
        if (!bWasActive) m_btnPopup.gameObject.SetActiveRecursively(false);

        ShowFirstPopup();
    }

    static public void PopupNetwork(int nStrCode, string strDesc)
    {
        string strText;

        // With logging on, the caller's description is prefixed in brackets, e.g. "[login]
        // Name\nDesc".
        if (ST<Util>.inst().IsLoging)
        {
            strText = "[" + strDesc + "] " + StringMgr.GetName(nStrCode) + "\n" + StringMgr.GetDesc(nStrCode);
        }
        else
        {
            strText = StringMgr.GetName(nStrCode) + "\n" + StringMgr.GetDesc(nStrCode);
        }

        Popup(strText);
    }

    /// <summary>
    /// True while any popup is displayed.
    /// </summary>
    static public bool IsVisible()
    {
        return m_btnPopup.gameObject.active;
    }

    // ============================================================================================ //

	static public void Yes()
    {
        // Closes the head with a true result, which also skips the loading-image shutdown in
        // OnClose.
        OnClose(true);
    }
    // ============================================================================================ //
    static public void No()
    {
        OnClose(false);
    }
    // ============================================================================================ //
    static public void Click()
    {
        // Background clicks close only _JustClose popups and report false; yes/no popups ignore
        // them.
        if (mCurPopup != null && mCurPopup.mStyle == ePopupStyle._JustClose)
        {
            OnClose(false);
        }
    }
    // ============================================================================================ //
    static void OnClose(bool bRet)
    {
        // Order matters: the popup is hidden and its objects destroyed before the dequeue and
        // callback. A callback that queues a new popup therefore finds the root hidden and shows
        // it at once, and the final ShowFirstPopup then returns early.
        if (0 >= mPopups.Count) return;
       
            
        if(bRet == false)
        {
            Loading_Img.OffAll(29);
        }
       

        m_btnPopup.gameObject.SetActiveRecursively(false);        
        G5_OneLobby.inst.DestroyObj(mPrefabObj);

        if (mPopups.Count > 0 && mPopups.Peek().mGetItemObj != null)
        {
            G5_OneLobby.inst.DestroyObj(mPopups.Peek().mGetItemObj);
        }
        
        mPopups.Dequeue();

        // mCurPopup is the entry just dequeued. Its callback gets true from Yes and false from No
        // or Click.
        if (mCurPopup.mOnCloseCallBack != null)
            mCurPopup.mOnCloseCallBack(bRet);

        ShowFirstPopup();
    }
    // ============================================================================================ //
    static public void Just_ShutDown()
    {
        // Hides the popup and empties the queue without invoking any close callback and without
        // showing another entry. A later Click then reaches OnClose, which returns on the empty
        // queue.
        m_btnPopup.gameObject.SetActiveRecursively(false);
        G5_OneLobby.inst.DestroyObj(mPrefabObj);

        if (mPopups.Count > 0 && mPopups.Peek().mGetItemObj != null)
        {
            G5_OneLobby.inst.DestroyObj(mPopups.Peek().mGetItemObj);
        }
        mPopups.Clear();
    }
    // ============================================================================================ //


    // ============================================================================================ //
    public static int GetCount()
    {
        // The count includes the popup currently on screen.
        return mPopups.Count;
    }
    // ============================================================================================ //
}
