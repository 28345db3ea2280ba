/*
 * Drives the paged seed-line dialog, which shows three rows per page. Each row is drawn by one
 * JoyLineSlot for absolute line mCurPage*3 plus its row index. Init releases everything,
 * reactivates the dialog and jumps to the page of JoySys.mCurLine, and Refresh then moves the
 * selection marker and redraws the rows. Slot taps change JoySys's current line and slot and
 * notify the lobby. The buy and share handlers show a popup, and its callback reads state saved
 * beforehand: mBuyingLine, or the current line's seed.
 */
using UnityEngine;

public class JoyLineDlg  {
    GameObject mDlg;
    G5_OneLobbyJoypot mJoyLobby;
    /// <summary>
    /// Row objects for the visible page, indexed by row on the page rather than by absolute line.
    /// </summary>
    public JoyLineSlot[] mLines = new JoyLineSlot[3];
    public int mCurPage = 0;
    SpriteText mPage;
    /// <summary>
    /// Selection marker instance. ShowCurSlotObj destroys the previous one before creating a new
    /// one, so at most one is held here.
    /// </summary>
    GameObject mCurSlotObj;

    public JoyLineDlg(G5_OneLobbyJoypot JoyLobby){
        mJoyLobby = JoyLobby;
        mDlg = GameObject.Find("G5_joy_ui_dia_joyline");
        for( int i=0; i<3; ++i)
        {
            mLines[i] = new JoyLineSlot(i, JoyLobby);
        }
        mPage = GameObject.Find("G5_joy_ui_sta_page_num").GetComponent<SpriteText>();
    }

    /* interface method ---------------- */
    public void Release(){
        if( mCurSlotObj ){
            G5_OneLobby.inst.DestroyObj(mCurSlotObj);
        }
        for( int i=0; i<3; ++i){
            if( mLines[i] != null ){
                mLines[i].Release();
            }
        }
        mDlg.SetActiveRecursively(false);
    }

    public void Init (){
        Release();
        mDlg.SetActiveRecursively(true);
        mCurPage = JoySys.mCurLine / 3;
        Refresh();
    }

    public void Refresh(){
        // The displayed page number is one-based.
        mPage.Text = "" + (mCurPage + 1);
        if( mCurSlotObj !=null ){
            mCurSlotObj.SetActiveRecursively(false);
        }

        int nRelLine = JoySys.mCurLine - mCurPage * 3;
        if( nRelLine >= 0 &&  nRelLine < 3 &&  JoySys.GetCurLineJoy() != null ){
            int nCharSlot = JoySys.GetCurLineCharSlot();
            if( nCharSlot < -1 || nCharSlot >= mLines[nRelLine].mSlotBtns.Length ){
                DebugMessageMgr.Log("ERROR :: Refresh " );
                return;
            }
            // Button 0 of a row holds the seed and buttons 1 to 3 hold the characters, so
            // character slot -1 (the seed) maps to button 0.
            ShowCurSlotObj( mLines[nRelLine].mSlotBtns[nCharSlot+1].transform );
        }

        for( int i = 0; i < 3; ++i ){
            _RefreshRelativeLine(i);
        }
    }

    void _RefreshRelativeLine(int nRelLine){
        if( nRelLine < 0 || nRelLine >= 3 ){
            return;
        }
        // Absolute line passed to the row, which builds seed code 60000000 plus this line.
        int line = mCurPage * 3 + nRelLine;
        mLines[nRelLine].Refresh(line);
        // Must come after Refresh, which picks the coin, cash or hidden state that this call only
        // applies.
        mLines[nRelLine].UpdateMoneyView();
    }

    public void RefreshLine(int nLine){
        // Lines off the current page give a row outside 0..2 and are ignored by
        // _RefreshRelativeLine.
        int nRelLine = nLine - mCurPage * 3;
        _RefreshRelativeLine(nRelLine);
    }

    public void RefreshCurLine(){
        RefreshLine( JoySys.mCurLine );
    }
    /* GUI event method ---------------- */
    public void PageDown() {
        if( mCurPage == 0 ) return;
        --mCurPage;
        Refresh();
    }

    public void PageUp() {
        int nSeedCount = DataManager.GetSeedDataCount();
        // Stops once this page already covers every seed. With 7 seeds, pages 0 to 2 are
        // reachable, and page 2 stops because 7 <= 9.
        if( nSeedCount <= (mCurPage+1)*3 ) return;
        ++mCurPage;
        Refresh();
    }

    /// <summary>
    /// Absolute line chosen in the buy popup, kept for OnBuySeed, which receives only the yes/no
    /// result.
    /// </summary>
    public int mBuyingLine;
    public void G5_joy_ui_bt_seedBuy(int nLine){
        mBuyingLine = mCurPage*3+nLine;
        SeedData d = DataManager.GetSeedData(60000000 + mBuyingLine);
        int szPrice;
        string szMoneyName;
        // A seed with no coin price is priced in cash; otherwise the coin price is shown.
        if( d.mCoin == 0){
            szMoneyName = StringMgr.GetCashString();
            szPrice = d.mCash;
        }else{
            szMoneyName = StringMgr.GetCoinString();
            szPrice = d.mCoin;
        }

        string szMsg = string.Format(StringMgr.GetDesc(70000042), StringMgr.GetName(d.mCode), szPrice, szMoneyName, d.mLevel+1, StringMgr.GetName(90000000 + d.mLevel));

        GlobalPopup.Popup(szMsg,ePopupStyle._YesNo,OnBuySeed);
    }

    public void OnBuySeed(bool bRet) {
        if( !bRet ) return;
        if(G5_OneLobby.inst.IsPopup_by3GCheck()){
            return;
        }
        SeedData d = DataManager.GetSeedData(60000000 + mBuyingLine);
        // Both the coin and cash balances are checked against the seed's two prices, whichever
        // currency it is sold for.
        if( GlobalMyInfo.m_nCoin < d.mCoin ){
            GlobalPopup.Popup(70000011);
            return;
        }
        if( GlobalMyInfo.m_nCash < d.mCash ){
            GlobalPopup.Popup(70000011);
            return;
        }
    
        if( d.mLevel > GlobalMyInfo.nLevel ){
            GlobalPopup.Popup(70000036);
            return;
        }

        REQ_BUY_JOYPOT_SEED p = new REQ_BUY_JOYPOT_SEED();
        p. JoypotSeedCode = (uint)(60000000 + mBuyingLine);
        ST<JoyNetMgr>.inst().SendREQ_BUY_JOYPOT_SEED(p);
    }

    public void OnShareSeedClosed(bool bRet) {
        if(bRet){
            ST<FriendList>.inst().Show(OnShareSeedFriendDown);
        }else{
            ST<FriendList>.inst().Hide();
        }
    }

    /// <summary>
    /// Gifts the seed of JoySys's current line, then closes the share popup and shows a
    /// confirmation.
    /// </summary>
    void OnShareSeedFriendDown( FriendInfo SelFriend ) {
        if(G5_OneLobby.inst.IsPopup_by3GCheck()){
            return;
        }
        MySeed seed = JoySys.GetCurLineSeed();
        EVENT_SEND_SEED_GIFT p = new EVENT_SEND_SEED_GIFT();
        p.GiftNickName = SelFriend.Name;
        p.GiftMemberNo = SelFriend.MemberNo;
        p.GiftCode = (uint)seed.mCode;

        ST<JoyNetMgr>.inst().SendEVENT_SEND_SEED_GIFT(p);
        mJoyLobby.Show_SharePopup(false);        
        GlobalPopup.Popup(70000113);

    }
    
    void ShowCurSlotObj( Transform Parent ){
        if( mCurSlotObj ){
            G5_OneLobby.inst.DestroyObj(mCurSlotObj);
        }
        mCurSlotObj = G5_OneLobby.inst.CreateObj("UI_data/prefab/g5_joy_choice", Parent, new Vector3(0.0f, 1.0f, -1.0f) );
        mCurSlotObj.SetActiveRecursively(true);        
    }

    public void G5_joy_ui_bt_slot(int nSlot){
        if(G5_OneLobby.inst.IsPopup_by3GCheck()){
            return;
        }
        int nRelLine = nSlot / 4;
        int posIdx = nSlot % 4;
        int curLine = mCurPage * 3 + nRelLine;
        if( curLine < 0 || curLine >= JoySys.mLines.Length ) return;

        MyJoyLine line = JoySys.mLines[curLine];
        // Taps on empty slots do nothing.
        if( line.GetJoy( posIdx - 1) == null ) return;

        JoySys.mCurLine = curLine;

        line.SetCurCharSlot( posIdx - 1 );

        // Selecting a slot clears its pending level-up alarm.
        if( mJoyLobby.HasAlarm( JoyAlarm.EVENT.LEVELUP, JoySys.mCurLine, posIdx - 1 ) ){
            mJoyLobby.DelAlarm(JoyAlarm.EVENT.LEVELUP, JoySys.mCurLine, posIdx - 1);
        }

        if( posIdx < 0 || posIdx >= mLines[nRelLine].mSlotBtns.Length ) {      
            return;
        }
        ShowCurSlotObj( mLines[nRelLine].mSlotBtns[posIdx].transform );

        // The current joy dialog is redrawn after the selection changes, then the lobby sends its
        // packet for the new current joy.
        mJoyLobby.mCurJoyDlg.Refresh();

        mJoyLobby.SendCurJoyPacket();
    }
}
