/*
 * Shows the player's gift box as pages of eight slots and lets the player open, receive or delete
 * a gift. Each page change sends a gift-info request with mCurPage and disables the page buttons.
 * When answer 20107 arrives, NetworkUpdate redraws the slots from GlobalMyInfo.mGiftList and turns
 * the buttons back on. Deleting (answer 20111) and receiving (answer 20109) both end by requesting
 * the current page again. mCurSel is set when a slot is tapped and is read by the popup buttons
 * and the 20109 handler, so it must not change between sending a use request and getting its
 * answer.
 */
using UnityEngine;

public class G5_OneLobbyGift : G5_OneLobbyBase
{
    /// <summary>
    /// Number of slots on one page; also the list size at which G5_gift_ui_bt_up allows moving to
    /// the next page.
    /// </summary>
    const int SlotCount = 8;
    GameObject mPopup;
    SpriteText mPage;
    int mCurPage;
    /// <summary>
    /// Index into GlobalMyInfo.mGiftList of the gift opened in the popup; the delete button, the
    /// receive button and the 20109 handler all read it.
    /// </summary>
    int mCurSel;
    GameObject[] mSlotParents = new GameObject[SlotCount];
    GameObject[] mSlotObjs = new GameObject[SlotCount];
    SpriteText[] mSlotName = new SpriteText[SlotCount];
    /// <summary>
    /// Index 0 holds the down button and index 1 the up button, as Start assigns them.
    /// </summary>
    UIButton[] m_Page_UpDown = new UIButton[2];
    GameObject[] mNewEff = new GameObject[SlotCount];

    /// <summary>
    /// Skips entries that are still null, so it can run before Start has found the buttons.
    /// </summary>
    void EnableChangePageButton(bool _Enable)
    {
        for (int k = 0; k < 2; ++k)
        {
            if (m_Page_UpDown[k] )
                m_Page_UpDown[k].controlIsEnabled = _Enable;
        }
    }

    /// <summary>
    /// Every page request goes through here, so the page buttons stay disabled until the 20107
    /// handler turns them back on.
    /// </summary>
    void SendREQ_GIFT_INFO()
    {
        ST<G5_NetMgr>.inst().SendREQ_GIFT_INFO(mCurPage);
        EnableChangePageButton(false);
    }

    public override void Start()
    {
        mPopup = GameObject.Find("G5_gift_ui_img_popup");
        // The detail popup starts hidden and is shown only by G5_gift_ui_sta_item.
        mPopup.SetActiveRecursively(false);
        mPage = GameObject.Find("G5_gift_ui_sta_page_num").GetComponent<SpriteText>();

        for (int i = 0; i < SlotCount; ++i)
        {
            mSlotParents[i] = GameObject.Find("G5_gift_ui_sta_item" + i);
            mSlotName[i] = GameObject.Find("G5_gift_ui_txt_itemName" + i).GetComponent<SpriteText>();
            // Name labels start hidden; RefreshCurPage unhides only the slots that hold a gift.
            mSlotName[i].Hide(true);
        }

        m_Page_UpDown[0] = GameObject.Find("G5_gift_ui_bt_down").GetComponent<UIButton>();
        m_Page_UpDown[1] = GameObject.Find("G5_gift_ui_bt_up").GetComponent<UIButton>();
        EnableChangePageButton(false);

        SendREQ_GIFT_INFO();

        GlobalMyInfo.m_bChangedGift = false;
        // Draws from the list as it stands now; the 20107 answer redraws once the requested page
        // arrives.
        RefreshCurPage();
    }

    public override void NetworkUpdate(ref PACKET _ReceivedPacket)
    {
        ushort Ptcl = _ReceivedPacket.GetPtcl();
        switch (Ptcl)
        {
            // Page answer: redraw, turn the page buttons back on and release lock 20106, which
            // G5_gift_ui_bt_up and G5_gift_ui_bt_down check before sending.
            case 20107:
                RefreshCurPage();
                EnableChangePageButton(true);
                ST<G5_NetMgr>.inst().PacketUnLock(20106);
                break;
            // Delete answer: release lock 20110 and request the same page again.
            case 20111:
                ST<G5_NetMgr>.inst().PacketUnLock(20110);
                SendREQ_GIFT_INFO();
                break;
            // Use answer: on failure only a popup is shown and the page is not requested again; on
            // success the gift at mCurSel is applied locally and then the page is requested.
            case 20109:
                ANS_USE_GIFT ans = new ANS_USE_GIFT(ref _ReceivedPacket);
                ST<G5_NetMgr>.inst().PacketUnLock(20108);
                if (ans.AnsCode != (int)ANS_USE_GIFT.eAnsCode.USE_GIFT_SUCCESS)
                {
                    // 선물 사용 실패
                    GlobalPopup.Popup(70000172);
                }
                else
                {
                    // Clamps the selection to the last entry if the list has become shorter than
                    // mCurSel.
                    if (mCurSel >= GlobalMyInfo.mGiftList.Count)
                        mCurSel = GlobalMyInfo.mGiftList.Count - 1;

                    Gift gift = GlobalMyInfo.mGiftList[mCurSel];

                    if (DataManager.HasSeedData(gift.mCode))
                    {
                        // 선물이 씨앗인 경우
                        int lineCode = gift.mCode - 60000000;
                        MyJoyLine targetLine = JoySys.mLines[lineCode];
                        targetLine.SetCurCharSlot(-1);  // 현재 씨앗을 선택하지 않도록 처리
                        // BuySeed returns the seed object whose state and code feed the two
                        // requests below.
                        MySeed seed = targetLine.BuySeed(gift.mCode);
                        seed.SendStatePacket();

                        // 대표씨앗 설정
                        REQ_REPRESENTATIVE_JOYPOT rep_packet = new REQ_REPRESENTATIVE_JOYPOT();
                        // The new seed is made the representative joypot at level 0 and state 0,
                        // with the fixed pot code shown.
                        rep_packet.JoypotCode = (uint)seed.mCode;
                        rep_packet.PotCode = 60100000u;
                        rep_packet.SeedLevel = 0u;
                        rep_packet.SeedState = 0u;
                        rep_packet.Representative_Type = 0;
                        ST<JoyNetMgr>.inst().SendREQ_REPRESENTATIVE_JOYPOT(rep_packet);

                        // 씨앗선택
                        JoySys.mCurLine = seed.mCode - 60000000;
                        IMyJoy targetJoy = JoySys.GetCurLineJoy();
                        // The line index is split into a position by 9: index 20 gives x 2 and y
                        // 2.
                        int joypot_posx = (byte)(JoySys.mCurLine / 9);
                        int joypot_posy = (byte)(JoySys.mCurLine % 9);
                        int joypot_code = targetJoy.mCode;
                        ST<JoyNetMgr>.inst().SendREQ_SELECT_JOYPOT_INDEX(joypot_posx, joypot_posy, joypot_code);

                        GlobalPopup.Popup(70000130);
                    }
                    else
                    {
                        // 선물이 아이템인 경우
                        ItemData item = DataManager.GetItemData(gift.mCode);

                        // Only the popup depends on the type; every item type, including the
                        // default case with no popup, still reaches ApplyItem below.
                        switch (item.mType)
                        {
                            case ItemData.Type.CoinCoupon: // 공간필름
                            case ItemData.Type.Exp: // 공간 추출액
                            case ItemData.Type.CoinGiftCard: // 코인기프트 카드
                            case ItemData.Type.CashGiftCard: // 캐쉬 기프트 카드
                            case ItemData.Type.CashCoupon: // 캐시쿠폰
                                // 즉시사용아이템
                                GlobalPopup.Popup(70000210);
                                break;
                            
                            case ItemData.Type.RareBell:
                            case ItemData.Type.TimeUpAdv:
                            case ItemData.Type.RareBlock:
                            case ItemData.Type.BettingUp:
                            case ItemData.Type.UnlimitHintAndMix:
                            case ItemData.Type.MysteryBomb:
                                // 조이팟에 사용하는 아이템
                                GlobalPopup.Popup(70000131);
                                break;
                            default:
                                // 주사위
                                // 무한던전시간연장
                                break;
                        }

                        // 실제로 아이템 적용하기
                        GlobalMyInfo.ApplyItem(gift.mCode);
                    }

                    // Runs after either branch, so the page is requested again whatever kind of
                    // gift was used.
                    SendREQ_GIFT_INFO();
                }
                break;
        }
    }

    void RefreshCurPage()
    {
        // Pages are counted from 0 internally; page 0 is shown as "1".
        mPage.Text = "" + (mCurPage + 1);

        // 슬롯 클리어
        for (int i = 0; i < SlotCount; ++i)
        {
            // Old slot objects, new marks and names are removed first, so a shorter list leaves
            // nothing behind in the later slots.
            G5_OneLobby.inst.DestroyObj(mSlotObjs[i]);
            G5_OneLobby.inst.DestroyObj(mNewEff[i]);
            mSlotName[i].Text = string.Empty;
        }
        // 슬롯 채우기
        Vector3 smaller = new Vector3(0, 0, 1f);
        for (int i = 0; i < SlotCount; ++i)
        {
            // Stops at the end of the list; the remaining slots stay cleared, and
            // Loading_Img.OffAll below still runs.
            if (GlobalMyInfo.mGiftList.Count <= i) break;

            Gift gift = GlobalMyInfo.mGiftList[i];
            // A gift whose mIsNew is exactly 1 gets the new-mark prefab under the slot object
            // named with the same index.
            if (gift.mIsNew == 1)   //new마크
            {
                mNewEff[i] = G5_OneLobby.inst.CreateObj("UI_data/prefab/G5_emblum_new", "G5_gift_ui_sta_item" + i, new Vector3(1.1f, 1.1f, -0.3f));
            }
            

            if (DataManager.HasSeedData(gift.mCode))
            {
                // Seeds load an animation prefab named by the code minus 60000000, so code
                // 60000003 loads "popo_charic/smart_seed_prb/smart_seed3_ani_0"; other gifts load
                // the item-shop prefab named by the full code.
                int seedNum = gift.mCode - 60000000;
                string animPath = "popo_charic/smart_seed_prb/smart_seed" + seedNum + "_ani_0";
                mSlotObjs[i] = G5_OneLobby.inst.CreateObj(animPath, mSlotParents[i].transform);
            }
            else
            {
                mSlotObjs[i] = G5_OneLobby.inst.CreateObj("UI_data/prefab/itemshop/itemshop_" + gift.mCode, mSlotParents[i].transform, smaller);
            }

            // Once unhidden, a label stays unhidden on later refreshes; a slot that becomes empty
            // only loses its text.
            mSlotName[i].Hide(false);
            mSlotName[i].Text = StringMgr.GetName(gift.mCode);
        }
        Loading_Img.OffAll(42);
    }

	/// <summary>
	/// Destroys the slot objects and new marks made by RefreshCurPage but leaves the name labels as
	/// they are, then sends REQ_EXIST_GIFTBOX_NEW.
	/// </summary>
	public override void Clear()
	{
        for (int i = 0; i < SlotCount; ++i)
        {
            G5_OneLobby.inst.DestroyObj(mSlotObjs[i]);
        }
        for (int i = 0; i < SlotCount; ++i)
        {
            G5_OneLobby.inst.DestroyObj(mNewEff[i]);
        }


        ST<G5_NetMgr>.inst().SendREQ_EXIST_GIFTBOX_NEW();
	}

    public override void Update()
    {
    }

    /// <summary>
    /// Tap handler for slot nIndex. It is ignored while IsPopup_by3GCheck returns true or when the
    /// slot has no gift; otherwise it records the selection and fills the popup from description
    /// 70000167 with the sender and the gift name.
    /// </summary>
    public void G5_gift_ui_sta_item(int nIndex)
    {
        if (G5_OneLobby.inst.IsPopup_by3GCheck())
            return;

        if (nIndex >= GlobalMyInfo.mGiftList.Count) return;

        mCurSel = nIndex;
        mPopup.SetActiveRecursively(true);
        Gift curGift = GlobalMyInfo.mGiftList[nIndex];
        string msg = string.Format(StringMgr.GetDesc(70000167), curGift.mFrom, StringMgr.GetName(curGift.mCode));
        GameObject.Find("G5_giftPopup_ui_txt_data").GetComponent<SpriteText>().Text = msg;
    }

    public void G5_giftPopup_ui_bt_exit()
    {
        mPopup.SetActiveRecursively(false);
    }

    /// <summary>
    /// Deletes the open gift; the answer (20111) asks for the page again.
    /// </summary>
    public void G5_giftPopup_ui_bt_del()
    {
        // The popup closes before sending; mGiftList is not changed here, and the shown list is
        // replaced only when the page is requested again after answer 20111.
        mPopup.SetActiveRecursively(false);

        REQ_DEL_GIFT req = new REQ_DEL_GIFT();
        req.Gift_Uid = (uint)GlobalMyInfo.mGiftList[mCurSel].mId;
        ST<G5_NetMgr>.inst().SendREQ_DEL_GIFT(req);
    }

    public void G5_giftPopup_ui_bt_recive()
    {
        mPopup.SetActiveRecursively(false);

        // Same clamp as in the 20109 handler, so both read the same entry.
        if (mCurSel >= GlobalMyInfo.mGiftList.Count)
            mCurSel = GlobalMyInfo.mGiftList.Count - 1;
        
        Gift gift = GlobalMyInfo.mGiftList[mCurSel];

        if (DataManager.HasSeedData(gift.mCode))
        {
            // 선물이 씨앗인 경우
            int lineCode = gift.mCode - 60000000;
            // A seed gift is refused locally when its line has no empty slot or already holds a
            // seed; the popup is already closed and no request is sent.
            MyJoyLine targetLine =  JoySys.GetLine(lineCode);

            // 씨앗슬롯이 없거나 해당 조이팟이 이미 구매된경우
            if( targetLine.GetEmptryCharSlot() == -1 || targetLine.HasSeed()  ) 
            {
                GlobalPopup.Popup(70000046);    // 이미 구매하셨습니다.
                return;
            }
        }

        // The answer arrives as 20109 and is handled in NetworkUpdate using mCurSel.
        REQ_USE_GIFT req = new REQ_USE_GIFT();
        req.Gift_Uid = (uint)gift.mId;
        req.Gift_Code = (uint)gift.mCode;
        ST<G5_NetMgr>.inst().SendREQ_USE_GIFT(req);
    }

    public void G5_gift_ui_bt_up()
    {
        // Ignored while lock 20106 is held, until the 20107 handler releases it.
        if (ST<G5_NetMgr>.inst().IsPacketLock(20106)) return;

        // Moves forward only when the current list fills all eight slots: 8 gifts allow paging up,
        // 7 do not.
        if (GlobalMyInfo.mGiftList.Count >= SlotCount)
        {
            mCurPage++;
            SendREQ_GIFT_INFO();
        }
    }

    public void G5_gift_ui_bt_down()
    {
        if (ST<G5_NetMgr>.inst().IsPacketLock(20106)) return;

        // Page 0 is the lowest page; the down button does nothing there.
        if (mCurPage > 0)
        {
            mCurPage--;
            SendREQ_GIFT_INFO();
        }
    }
}
