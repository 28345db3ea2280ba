/*
 * Runs a three-slot paged shop dialog that lists either pots or items from DataManager. Each
 * filled slot shows a preview, name, level and price, and a purchase request is sent for the line
 * currently selected in JoySys. The constructor creates the dialog prefab, looks up its per-slot
 * widgets by name and then hides it. Init fills the slots for mCurPage, and PageUp and PageDown
 * change the page and call Init again. A buy button stores the entry index in mBuyingSlot and
 * opens a yes/no popup whose callback runs OnBuyPot or OnBuyItem according to mPotMode.
 */
using UnityEngine;

///////////////////////////////////////////////////////////////////////////////
/// 
/// PotItemDlg
///
///////////////////////////////////////////////////////////////////////////////
public class PotItemDlg
{

    /// <summary>
    /// Slots per page; every per-slot array is sized by it. Item indices use it, but Init's pot
    /// branch multiplies by a literal 3, so pot pages would not follow a change to this value.
    /// </summary>
    const int PAGECOUNT = 3;

    G5_OneLobbyJoypot mJoyLobby            = null;

    GameObject mDlg                         = null;

    UIButton[] mBtns                        = new UIButton[PAGECOUNT];
    SpriteText[] mNames                     = new SpriteText[PAGECOUNT];
    GameObject[] mObjs                      = new GameObject[PAGECOUNT];
    Transform[] mParents                    = new Transform[PAGECOUNT];

    /// <summary>
    /// Selects pot or item data for Init, PageUp and the buy callbacks; only Init sets it.
    /// </summary>
    bool mPotMode                           = false;
    /// <summary>
    /// Zero-based page index. Init never resets it, so reopening the dialog shows the page last
    /// viewed.
    /// </summary>
    public int mCurPage                     = 0;
    SpriteText mPage                        = null;

    UIButton[] mBtnPrev                     = new UIButton[PAGECOUNT];  // 프리뷰버튼

    /// <summary>
    /// Single selection marker, created by Init in pot mode under the first preview button, moved
    /// by ShowCurSlotObj and destroyed by Release.
    /// </summary>
    GameObject mCurSlotObj                  = null;                         // 슬롯 이펙트

    string strParent_JoyDlg                 = "UI_data/prefab/";

    Transform mJoyParentDlg                 = null;

    PackedSprite[] mMoneyImg                = new PackedSprite[PAGECOUNT];   // 돈 UI
    /// <summary>
    /// Currency icon state per slot, applied by UpdateMoneyView; MAX means the slot has no price
    /// and its icon is hidden.
    /// </summary>
    eMoney[] mCurrMoneyView                 = new eMoney[PAGECOUNT];

    /// <summary>
    /// Entry index (page times PAGECOUNT plus slot) from the last buy button, read later by
    /// OnBuyPot or OnBuyItem when the popup closes.
    /// </summary>
    public int mBuyingSlot                  = 0;

    ///////////////////////////////////////////////////////////////////////////
    /// 
    /// Constructor
    ///
    ///////////////////////////////////////////////////////////////////////////
    public PotItemDlg(G5_OneLobbyJoypot JoyLobby)
    {
        mJoyLobby = JoyLobby;

        // Requires an active object named G5_joy; the dialog prefab is created under it.
        mJoyParentDlg = GameObject.Find("G5_joy").transform;
        mDlg = G5_OneLobby.inst.CreateObj_KeepPos(strParent_JoyDlg, "G5_joy_ui_dia_potItem", mJoyParentDlg);
        // GameObject.Find only returns active objects, so every lookup here runs while the new
        // dialog is still active, before it is hidden at the end.
        mPage = GameObject.Find("G5_joy_ui_sta_page_num").GetComponent<SpriteText>();

        for (int i = 0; i < PAGECOUNT; i++)
        {
            // 버튼
            string StrName = "G5_joy_ui_bt_potBuy" + i;
            // Widget names end in the slot number, e.g. slot 2 uses G5_joy_ui_bt_potBuy2 and
            // G5_joy_ui_bt_slotPot2. The preview button and the preview parent come from the same
            // object.
            mBtns[i] = GameObject.Find(StrName).GetComponent<UIButton>();
            
            // 이름
            mNames[i] = GameObject.Find("G5_joy_ui_txt_slotPot_" + i).GetComponent<SpriteText>();
            
            // 오브젝트붙일 프리뷰
            mBtnPrev[i] = GameObject.Find("G5_joy_ui_bt_slotPot" + i).GetComponent<UIButton>();
            mParents[i] = GameObject.Find("G5_joy_ui_bt_slotPot" + i).transform;

            // 돈
            var StrMoney = "G5_joy_ui_img_potCoinGlod" + i;
            mMoneyImg[i] = GameObject.Find(StrMoney).GetComponent<PackedSprite>();
            // No currency yet, so no icon shows until Init prices the slot.
            mCurrMoneyView[i] = eMoney.MAX;
        }

        // Hidden only after all lookups above, since Find would no longer see its children.
        mDlg.SetActiveRecursively(false);
    }

    ///////////////////////////////////////////////////////////////////////////
    /// 
    /// UpdateMoneyView - 화폐 UI 변경
    ///
    ///////////////////////////////////////////////////////////////////////////
    public void UpdateMoneyView()
    {
        // Each icon is activated first and then either set to frame 0 for coin, set to frame 1 for
        // cash, or hidden again for MAX.
        for (int i = 0; i < PAGECOUNT; i++)
        {
            // Slots whose icon was not found are skipped.
            if (null == mMoneyImg[i]) continue;

            mMoneyImg[i].gameObject.SetActiveRecursively(true);

            switch (mCurrMoneyView[i])
            {
            case eMoney.COIN: mMoneyImg[i].SetCurFrame(0);
                break;
            case eMoney.CASH: mMoneyImg[i].SetCurFrame(1);
                break;
            case eMoney.MAX: mMoneyImg[i].gameObject.SetActiveRecursively(false);
                break;
            }
        }
    }

    ///////////////////////////////////////////////////////////////////////////
    /// 
    /// Release
    ///
    ///////////////////////////////////////////////////////////////////////////
    public void Release()
    {
        for (int i = 0; i < PAGECOUNT; i++)
        {
            // Resetting to MAX makes the next UpdateMoneyView hide every icon.
            mCurrMoneyView[i] = eMoney.MAX;
        }

        mDlg.SetActiveRecursively(false);

        // Destroys the marker and every preview. Init calls this first, so each fill starts from
        // an empty dialog.
        G5_OneLobby.inst.DestroyObj(mCurSlotObj);

        for( int i=0; i<PAGECOUNT; i++ )
        {
            G5_OneLobby.inst.DestroyObj( mObjs[i] );
        }
    }
    
    // update
    public void Update()
    {
    }
    
    
    /// ////////////////////////////////////////////////////////////////////////
    //  function : Init
    //  Desc : Pot & item 버튼 클릭
    /// ////////////////////////////////////////////////////////////////////////    
    public void Init( bool bPotMode )
    {
        Release();

        this.mPotMode                                       = bPotMode;
        // Label is one-based: page 0 shows 1.
        this.mPage.Text                                     = string.Empty + (this.mCurPage + 1);

        this.mDlg.SetActiveRecursively( true );
        
        // Every slot starts hidden, unnamed, without currency and with its preview button
        // disabled. Only slots that have data are turned back on below.
        for( int i=0; i<PAGECOUNT; i++ ) 
        {
            G5_OneLobby.inst.DestroyObj( mObjs[i] );

            this.mBtns[i].gameObject.SetActiveRecursively(false);
            this.mNames[i].Text                             = string.Empty;
            this.mCurrMoneyView[i]                          = eMoney.MAX;
            this.mBtnPrev[i].controlIsEnabled               = false;
        }

        if (bPotMode)
        {
            for (int i = 0; i < PAGECOUNT; i++)
            {
                // Entry index for this slot. Page 1, slot 2 gives 1*3+2 = 5, so the data code is
                // 60100005 and the prefab is smart_pot5_ani.
                int nX                                                  = (this.mCurPage * 3) + i;
                // The loop stops at the first missing code, so on a last, partial page the
                // remaining slots stay hidden as reset above.
                int nPot                                                = 60100000 + nX;

                // 데이터 범위 체크
                if (!DataManager.HasPotData(nPot)) break;

                this.mBtns[i].gameObject.SetActiveRecursively(true);
                mObjs[i]                                                = G5_OneLobby.inst.CreateObj
                                                                        ("popo_charic/smart_pot_prb/smart_pot" + nX + "_ani",
                                                                        this.mParents[i], new Vector3(0f, 0f, -0.9f));
                mObjs[i].transform.localEulerAngles = new Vector3(0,180,0);
                

                PotData _PotData                                        = DataManager.GetPotData(nPot);

                int nMoney              = 100;
                int nMyMoney            = 0;

                // A coin price of zero marks the entry as priced in cash. Any nonzero coin price
                // is shown and compared against coins, even if a cash price is also set.
                if( _PotData.mCoin == 0 )
                {
                    nMoney                                              = _PotData.mCash;
                    nMyMoney                                            = GlobalMyInfo.m_nCash;
                    mCurrMoneyView[i]                                   = eMoney.CASH;
                }
                else
                {
                    nMoney                                              = _PotData.mCoin;
                    nMyMoney                                            = GlobalMyInfo.m_nCoin;
                    mCurrMoneyView[i]                                   = eMoney.COIN;
                }

                // Text is the name, then a level line, then a price line. The last two are each
                // preceded by red when the player falls short (entry level above the player's
                // level, or price above the balance) and by white otherwise, concatenated as the
                // Color's string form.
                string _StringFormat                                    =   StringMgr.GetName( nPot ) + "\n" +
                                                                            ((_PotData.mLevel > GlobalMyInfo.nLevel) ? Color.red : Color.white) +
                                                                            "Lv.{1:00}\n" +
                                                                            ((nMoney > nMyMoney) ? Color.red : Color.white) +
                                                                            "{2:000}{3}";
                
                // The name is already in the text, so argument 0 is not referenced. {1:00} shows
                // mLevel plus one with two digits (mLevel 4 gives Lv.05), {2} adds the spacing and
                // x, and {3} is the price, giving e.g. "      x 300".
                string _Name                                            = string.Format(_StringFormat, new object[]
                                                                            {
                                                                                StringMgr.GetName(nPot),
                                                                                _PotData.mLevel + 1,
                                                                                "      x ",
                                                                                nMoney
                                                                            });

                this.mNames[i].Text                                     = _Name;
				// Only pot mode re-enables preview buttons; item slots keep theirs disabled.
				this.mBtnPrev[i].controlIsEnabled                       = true;
            }
            
            // 프리뷰 슬롯 오브젝트
            mCurSlotObj                                                   = G5_OneLobby.inst.CreateObj
                                                                        ( "UI_data/prefab/g5_joy_choice", 
                                                                        this.mBtnPrev[0].transform, 
                                                                        new Vector3(0f, 1f, -1f) );

            // The marker starts hidden at the first preview button. ShowCurSlotObj shows it and
            // moves it under the chosen slot. It exists only after a pot-mode Init.
            mCurSlotObj.transform.localScale                              = new Vector3(1f, 1f, 1f);
            mCurSlotObj.SetActiveRecursively(false);

        }
        else
        {
            for( int i=0; i<PAGECOUNT; i++ )
            {
                // Same indexing as pot mode: page 0, slot 1 gives code 60200001 and prefab
                // joy_sitem_60200001.
                int nX                                                  = mCurPage * PAGECOUNT + i;
                int nItem                                               = 60200000 + nX;

                // 데이터 범위 체크
                if( !DataManager.HasJoyItemData( nItem ) )              break;
                
                JoyItemData _JoyItemData                                = DataManager.GetJoyItemData( nItem );

                this.mBtns[i].gameObject.SetActiveRecursively(true);
                mObjs[i]                                                = G5_OneLobby.inst.CreateObj
                                                                        ("ui_data/prefab/joy_sitem/joy_sitem_" + nItem,
                                                                        this.mParents[i], new Vector3(0f, 0f, -0.9f));

                int nMoney              = 100;
                int nMyMoney            = 0;

                // Same coin-versus-cash rule as the pot branch.
                if( _JoyItemData.mCoin == 0 )
                {
                    nMoney                                              = _JoyItemData.mCash;
                    nMyMoney                                            = GlobalMyInfo.m_nCash;
                    mCurrMoneyView[i]                                   = eMoney.CASH;
                }
                else
                {
                    nMoney                                              = _JoyItemData.mCoin;
                    nMyMoney                                            = GlobalMyInfo.m_nCoin;
                    mCurrMoneyView[i]                                   = eMoney.COIN;
                }

                // Built like the pot text, from the item's level and price against the player's
                // level and balance.
                string _StringFormat                                    =   StringMgr.GetName( nItem ) + "\n" +
                                                                            ((_JoyItemData.mLevel > GlobalMyInfo.nLevel) ? Color.red : Color.white) +
                                                                            "Lv.{1:00}\n" +
                                                                            ((nMoney > nMyMoney) ? Color.red : Color.white) +
                                                                            "{2:000}{3}";
                
                string _Name                                            = string.Format( _StringFormat, new object[]
                                                                            {
                                                                                StringMgr.GetName(nItem),
                                                                                _JoyItemData.mLevel + 1,
                                                                                "      x ",
                                                                                nMoney
                                                                            });

                this.mNames[i].Text                                     = _Name;
            }
        }

        // Applies the currency states set above; skipped slots keep MAX and hide their icon.
        UpdateMoneyView();
    }
    

    public void PageDown()
    {
        // Already on the first page, so nothing changes.
        if( this.mCurPage == 0 )                                        return;

        this.mCurPage--;

        // Init rebuilds every slot for the new page.
        Init( this.mPotMode );

    }
    
    public void PageUp()
    {
        int nTotal                                                      = 0;
        
        // Total entry count for the active mode decides whether a next page exists.
        if( this.mPotMode )                                             nTotal = DataManager.GetPotItemCount();
        else                                                            nTotal = DataManager.GetJoyItemCount();

        // Entries left after the current page. With 7 entries on page 1, 7 - 2*3 = 1, so the page
        // advances to 2 and shows index 6 alone; on page 2, 7 - 9 = -2 and it stops.
        int nRemain                                                     = nTotal - ( ( this.mCurPage + 1 ) * PAGECOUNT );
        
        if( nRemain <= 0 )                                              return;
        
        this.mCurPage++;

        Init( this.mPotMode );

    }
    
    
    public void G5_joy_ui_bt_potBuy( int nSlot )
    {
        // Stored for the popup callback. Slot 1 on page 2 gives 7, i.e. code 60100007 in pot mode
        // or 60200007 in item mode.
        this.mBuyingSlot                                                =   mCurPage * PAGECOUNT + nSlot;

        int nCode, nMoney;
        string _StrMoney, _StringToBuy;

        if (mPotMode)
        {
            PotData _PotData                = DataManager.GetPotData( 60100000 + this.mBuyingSlot );
            nCode                           = _PotData.mCode;
            
            // Price and currency name follow the same coin-is-zero rule as Init.
            if( _PotData.mCoin == 0 )
            {
                nMoney                      = _PotData.mCash;
                _StrMoney                   = StringMgr.GetCashString();
            }
            else
            {
                nMoney                      = _PotData.mCoin;
                _StrMoney                   = StringMgr.GetCoinString();   
            }

            // Format 70000043 is filled with the name, price and currency string as arguments 0, 1
            // and 2.
            _StringToBuy                    =   StringMgr.GetDesc( 70000043 );

            _StringToBuy                    =   string.Format( _StringToBuy,
                                                                    StringMgr.GetName( nCode ),
                                                                    nMoney, _StrMoney );
        }
        else
        {
            JoyItemData _JoyItemData        = DataManager.GetJoyItemData( 60200000 + this.mBuyingSlot );
            nCode                           = _JoyItemData.mCode;
            
            if( _JoyItemData.mCoin == 0 )
            {
                nMoney                      = _JoyItemData.mCash;
                _StrMoney                   = StringMgr.GetCashString();
            }
            else
            {
                nMoney                      = _JoyItemData.mCoin;
                _StrMoney                   = StringMgr.GetCoinString();   
            }
        
            // Item confirmations start with format 70000072 filled with the item's name and
            // description, followed by the same price text as pots on a new line.
            string _StringWearablehouse     = StringMgr.GetDesc( 70000072 );
        
            _StringWearablehouse            = string.Format( _StringWearablehouse,
                                                                    StringMgr.GetName( nCode ),
                                                                    StringMgr.GetDesc( nCode ) );
                                                
                                                                    
            string _StringToBuyItem         = StringMgr.GetDesc( 70000043 );           
            
            _StringToBuyItem                =   string.Format( _StringToBuyItem,
                                                                    StringMgr.GetName( nCode ),
                                                                    nMoney, _StrMoney );

            _StringToBuy                    =   _StringWearablehouse + "\n" + _StringToBuyItem;
        }

        // Only asks for confirmation. The purchase happens in OnBuyPopupClosed, which reads
        // mBuyingSlot and mPotMode as they are at that moment.
        GlobalPopup.Popup( _StringToBuy, ePopupStyle._YesNo, OnBuyPopupClosed );
    }

    
    /// ////////////////////////////////////////////////////////////////////////
    //  function : OnBuyPot
    /// ////////////////////////////////////////////////////////////////////////    
    private void OnBuyPot()
    {

        // Re-reads the entry from mBuyingSlot instead of keeping the data from the button press.
        PotData _PotData                    = DataManager.GetPotData( 60100000 + this.mBuyingSlot );


        // Both balances are checked. The unused currency has a price of zero, so its check passes
        // for any nonnegative balance. Either shortfall shows popup 70000011.
        if( GlobalMyInfo.m_nCoin            < _PotData.mCoin ) {
            GlobalPopup.Popup( 70000011 );
            return;
        }

        if (GlobalMyInfo.m_nCash            < _PotData.mCash) {
            GlobalPopup.Popup( 70000011 );
            return;
        }

        // Player level must reach the pot's mLevel, which the list shows as mLevel plus one.
        if( GlobalMyInfo.nLevel             < _PotData.mLevel ) {
            GlobalPopup.Popup( 70000132 );
            return;
        }


        // 같은 팟체크
        if( JoySys.GetCurLinePot().mData.mCode == _PotData.mCode )
        {
            // Rejected when the current line already holds a pot with the same code.
            GlobalPopup.Popup( 70000228 );
            return;
        }

        
        REQ_BUY_JOYPOT_POT _REQ_BUY_JOYPOT_POT          = new REQ_BUY_JOYPOT_POT();
        _REQ_BUY_JOYPOT_POT.Page                        = (byte)( JoySys.mCurLine / 9 );
        _REQ_BUY_JOYPOT_POT.Index                       = (byte)( JoySys.mCurLine % 9 );
        _REQ_BUY_JOYPOT_POT.JoypotPotCode               = (uint)_PotData.mCode;

        ST<JoyNetMgr>.inst().SendREQ_BUY_JOYPOT_POT(_REQ_BUY_JOYPOT_POT);



        // After the buy request, the lobby also sends its current joy packet.
        mJoyLobby.SendCurJoyPacket();
    }

    /// ////////////////////////////////////////////////////////////////////////
    //  function : OnBuyItem
    /// ////////////////////////////////////////////////////////////////////////    
    public void OnBuyItem()
    {
        // Same re-read from mBuyingSlot and the same balance checks as OnBuyPot.
        JoyItemData _JoyItemData																= DataManager.GetJoyItemData( 60200000 + this.mBuyingSlot );

        if( GlobalMyInfo.m_nCoin < _JoyItemData.mCoin )
        {
            GlobalPopup.Popup( 70000011 );
            return;
        }

        if( GlobalMyInfo.m_nCash < _JoyItemData.mCash )
        {
            GlobalPopup.Popup( 70000011 );
            return;
        }
        
        
        // The level shortfall uses popup 70000133 here, not the pot's 70000132.
        if( GlobalMyInfo.nLevel < _JoyItemData.mLevel )
        {
            GlobalPopup.Popup( 70000133 );
            return;
        }

        // The remaining checks apply to whatever joy is on JoySys's current line.
        IMyJoy _Joy																				= JoySys.GetCurLineJoy();
        
        if( _JoyItemData.mType == JoyItemData.Type.MaxLevel )
        {
            // A MaxLevel item needs a seed below level 4. A MySeed at level 3 passes; a seed at
            // level 4, or any non-seed, shows 70000125.
            if( _Joy.GetJoyType() != IMyJoy.Type.Seed || ((MySeed)_Joy).mLevel >= 4 )
            {
                GlobalPopup.Popup( 70000125 );
                return;
            }
        }
        else
        {
            // Every other item type needs a character whose DataManager character type differs
            // from the item's type. A non-character shows 70000126, and a matching type shows
            // 70000227.
            if( _Joy.GetJoyType() != IMyJoy.Type.Char )
            {
                GlobalPopup.Popup( 70000126 );
                return;
            }
            else
            {
                if( DataManager.GetCharacterType( _Joy.mCode ) == _JoyItemData.mType )
                {
                    GlobalPopup.Popup( 70000227 );
                    return;
                }
            }
        }
        
        // item


        REQ_BUY_JOYPOT_SPECIAL_ITEM _REQ_BUY_JOYPOT_SPECIAL_ITEM				= new REQ_BUY_JOYPOT_SPECIAL_ITEM();
        // Same page and index split of the current line as the pot request.
        _REQ_BUY_JOYPOT_SPECIAL_ITEM.Page                                       = (byte)( JoySys.mCurLine / 9 );
        _REQ_BUY_JOYPOT_SPECIAL_ITEM.Index                                      = (byte)( JoySys.mCurLine % 9 );
        _REQ_BUY_JOYPOT_SPECIAL_ITEM.ItemCode									= (uint)_JoyItemData.mCode;
        
        // CharCode is filled only for characters, so a MaxLevel item bought for a seed leaves it
        // at its default.
        if( _Joy.GetJoyType() == IMyJoy.Type.Char )
        {
            _REQ_BUY_JOYPOT_SPECIAL_ITEM.CharCode                               = (uint)_Joy.mCode;            
        }

        ST<JoyNetMgr>.inst().SendREQ_BUY_JOYPOT_SPECIAL_ITEM(_REQ_BUY_JOYPOT_SPECIAL_ITEM);

    }

    private void OnBuyPopupClosed(bool bRet)
    {
        // Nothing happens on No, or when IsPopup_by3GCheck returns true.
        if( !bRet ) return;
        if (G5_OneLobby.inst.IsPopup_by3GCheck() == true) return;

        // The mode at close time picks the branch, so mPotMode and mBuyingSlot must not change
        // while the popup is open.
        if (this.mPotMode) OnBuyPot();
        else               OnBuyItem();
    }

    /// ////////////////////////////////////////////////////////////////////////
    //  function : OnPotDown
    /// ////////////////////////////////////////////////////////////////////////    
    public void OnPotDown(int nSlot)
    {
    }

    /// ////////////////////////////////////////////////////////////////////////
    //  function : OnItemDown
    /// ////////////////////////////////////////////////////////////////////////    
    public void OnItemDown(int nSlot)
    {

    }
    public int GetPotPage()
    {
        // Same value as mCurPage, zero-based.
        return this.mCurPage;
    }

    ///////////////////////////////////////////////////////////////////////////
    /// 
    /// ShowCurSlotObj - 터치한 슬롯에 클릭 오브젝트 붙이는 함수
    ///
    ///////////////////////////////////////////////////////////////////////////
    public void ShowCurSlotObj(int _Slot)
    {
        // 선택한 슬롯의 프리뷰를 가져온다
        var PrevTransform = this.mBtnPrev[_Slot].transform;

        // 가져온 정보를 토대로 오브젝트 붙임
        this.mCurSlotObj.SetActiveRecursively(true);
        // Moves the single marker under the chosen preview button, so only one slot shows it at a
        // time. _Slot must be 0 to 2, and a pot-mode Init must have created the marker.
        this.mCurSlotObj.transform.parent = PrevTransform;
        // Local offset is reset to the one Init used, because reparenting keeps the world
        // position.
        this.mCurSlotObj.transform.localPosition = new Vector3(0f, 1f, -1f);
    }
}
