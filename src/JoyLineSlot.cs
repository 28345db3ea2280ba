/*
 * Draws one row of the dialog: four buttons, plus the seed's name, level and price text, a full
 * marker, a buy button and a money icon. Button 0 holds the seed in its pot and buttons 1 to 3
 * hold up to three characters. Refresh(line) first releases the previous objects, then rebuilds
 * the row from the seed data and the JoySys line state, recording the currency in mCurrMoneyView.
 * UpdateMoneyView must be called afterwards to show that currency. Scene objects are looked up by
 * name with the row index appended.
 */
using UnityEngine;

public class JoyLineSlot {
    int mRelLine;
    G5_OneLobbyJoypot mJoyLobby;
    /// <summary>
    /// The global button number is row*4 + i, matching how the dialog splits a slot number with /4
    /// and %4.
    /// </summary>
    public UIButton[] mSlotBtns = new UIButton[4];
    JoyObjChar[] mCharObjs = new JoyObjChar[3];
    SpriteText mSeedInfo;
    GameObject mFullChars;
    GameObject mBuy;
    JoyObj mSeedObj;
    PackedSprite mMoneyImg;
    /// <summary>
    /// MAX means there is no price to show, and it keeps the icon hidden until Refresh picks a
    /// currency.
    /// </summary>
    eMoney mCurrMoneyView = eMoney.MAX;

    public JoyLineSlot(int nRelLine, G5_OneLobbyJoypot JoyLobby){
        mRelLine = nRelLine;
        mJoyLobby = JoyLobby;

        mSeedInfo = GameObject.Find("G5_joy_ui_slottxt_" + mRelLine).GetComponent<SpriteText>();
        mFullChars = GameObject.Find("G5_joy_ui_sta_full" + mRelLine);
        mBuy = GameObject.Find("G5_joy_ui_bt_seedBuy"+ mRelLine);

        for( int i=0; i<4; ++i){
            int nGlobalSlot = mRelLine*4 + i;
            string szSlot = "G5_joy_ui_bt_slot_" + nGlobalSlot;
            mSlotBtns[i] = GameObject.Find(szSlot).GetComponent<UIButton>();
        }

        mFullChars.SetActiveRecursively(false);
        mBuy.SetActiveRecursively(false);

        string szMoneyImg = "G5_joy_ui_img_coinGlod" + mRelLine;
        mMoneyImg = GameObject.Find(szMoneyImg).GetComponent<PackedSprite>();
        mCurrMoneyView = eMoney.MAX;
    }

    public void UpdateMoneyView(){
        if( mMoneyImg == null ){
            return;
        }
        mMoneyImg.gameObject.SetActiveRecursively(true);
        // Frame 0 is the coin image and frame 1 is the cash image.
        switch(mCurrMoneyView){
        case eMoney.COIN: mMoneyImg.SetCurFrame(0);break;
        case eMoney.CASH: mMoneyImg.SetCurFrame(1);break;
        case eMoney.MAX: mMoneyImg.gameObject.SetActiveRecursively(false);break;
        }
    }

    public void Release() {
        for (int i = 0; i < 3; ++i) {
            if (mCharObjs[i] != null)
            {
                mCharObjs[i].Release();
                mCharObjs[i] = null;
            }
        }
        if( mSeedObj!=null ){
            mSeedObj.Release();
            mSeedObj = null;
        }
        mFullChars.SetActiveRecursively(false);
        mBuy.SetActiveRecursively(false);
    }

    public void Refresh(int nLine){
        // Releasing first stops a repeated refresh from stacking objects.
        Release();
       
        int seedCode = 60000000 + nLine;
        if( !DataManager.HasSeedData(seedCode) ){
            mSeedInfo.Text = string.Empty;
            // With no seed data for this line, the text is blank and the money icon is hidden.
            mCurrMoneyView = eMoney.MAX;
            return;
        }
        SeedData seedData = DataManager.GetSeedData(seedCode);
        int needMoney;
        int myMoney;
        if( seedData.mCoin == 0 ){
            needMoney = seedData.mCash;
            myMoney = GlobalMyInfo.m_nCash;
            mCurrMoneyView = eMoney.CASH;
        }else{                                     
            needMoney = seedData.mCoin;
            myMoney = GlobalMyInfo.m_nCoin;
            mCurrMoneyView = eMoney.COIN;
        }
        string szTxt = StringMgr.GetName(seedCode).ToString();
        szTxt += "\n";
        // Each part is preceded by red instead of white when the player lacks the level or the
        // money.
        szTxt += (seedData.mLevel > GlobalMyInfo.nLevel ? Color.red: Color.white);
        // In the format string, {1} is the one-based level in two digits, so level 4 shows
        // "Lv.05". {2} gets a fixed spacer string and {3} gets the price. The name is appended
        // directly above, so {0} does not appear in the template.
        szTxt += "Lv.{1:00}\n";
        szTxt += (needMoney > myMoney ? Color.red: Color.white);
        szTxt += "{2:000}{3}";

        mSeedInfo.Text = string.Format(szTxt, StringMgr.GetName(seedCode), seedData.mLevel + 1, "      x ", needMoney);
        MyJoyLine line = JoySys.GetLine(nLine);

        MySeed seed = line.GetSeed();
        if( seed == null) {
            // When the line has no seed and no empty character slot (-1), the row shows the full
            // marker with no price; otherwise it shows the buy button.
            if( line.GetEmptryCharSlot() == -1 ){
                mFullChars.SetActiveRecursively(true);
                mSeedInfo.Text = string.Empty;
                mCurrMoneyView = eMoney.MAX;
            }else{
                mBuy.SetActiveRecursively(true);
            }
        }else{
            MyPot pot = line.GetPot();
            mSeedObj = new JoyObjSeedPot();
            mSeedObj.InitSeedPot(seed, pot, mSlotBtns[0].transform); 
            if( mSeedObj.mObj != null ){
                // The seed, its pot and the characters are all scaled to 0.6 on their slot
                // buttons.
                Vector3 scale = new Vector3(0.6f, 0.6f, 0.6f);
                mSeedObj.mObj.transform.localScale = scale;
                ((JoyObjSeedPot)mSeedObj).mPot.transform.localScale= scale;
            }
            // Character slot -1 carries the seed's alarm.
            if( mJoyLobby.HasAlarm( nLine,  -1) ){
                JoyAlarm.EVENT nAlarm = mJoyLobby.GetAlarmEvent( nLine, -1 );
                mSeedObj.SetAlarm( true, nAlarm );
            }
        }

        for( int charIndex = 0; charIndex < 3; ++charIndex){
            MyChar chr = line.GetChar( charIndex );
            if( chr != null ){
                mCharObjs[charIndex] = (JoyObjChar)JoyObj.CreateObj( chr, null, mSlotBtns[charIndex+1].transform );
                if( mCharObjs[charIndex].mObj != null ){
                    Vector3 scale = new Vector3(0.6f, 0.6f, 0.6f);
                    mCharObjs[charIndex].mObj.transform.localScale = scale;
                }
                if( mJoyLobby.HasAlarm( nLine,  charIndex ) ){
                    JoyAlarm.EVENT nAlarm = mJoyLobby.GetAlarmEvent( nLine, charIndex );
                    mCharObjs[charIndex].SetAlarm( true, nAlarm );
                }
            }
        }
    }
}
