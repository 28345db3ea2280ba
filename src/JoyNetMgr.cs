/*
 * Handles the joypot server traffic. OnReceivePacket decodes each answer by protocol ID, writes
 * the result into JoySys, GlobalMyInfo or the UI, and unlocks the matching request in G5_NetMgr.
 * StartLogin begins a chain: each page answer requests the next page until the last one, which
 * queues the representative, server-time and care-end-date requests, and the care-end-date answer
 * sets mIsLogin. Most senders lock their request type before sending. State and experience updates
 * that arrive while their type is locked wait in m_PacketList and go out one at a time as answers
 * return.
 */
using UnityEngine;

public class JoyNetMgr {

    public bool m_bWaitServer = false;
    /// <summary>
    /// Set to false by StartLogin, and set to true only when the care-end-date answer closes the
    /// login chain.
    /// </summary>
    public bool mIsLogin = false;
    /// <summary>
    /// Pending state and experience update requests, held while their type is locked, in arrival
    /// order.
    /// </summary>
    public System.Collections.Generic.List<PACKET> m_PacketList = new System.Collections.Generic.List<PACKET> ();

    public JoyNetMgr() {

    }

    public void OnReceivePacket( ref PACKET _ReceivedPacket )
    {
        ushort Packet_ID = _ReceivedPacket.GetPtcl();

        switch( Packet_ID )
        {
        case 20059:
            // Only an INQUIRY_SUCCESS answer fills lines.
            ANS_JOYPOT_INFO JoypotInfo = new ANS_JOYPOT_INFO( ref _ReceivedPacket );
            if( JoypotInfo.AnsCode == (byte)ANS_JOYPOT_INFO.eAnsCode.INQUIRY_SUCCESS) {
                // The server sends 9 lines per page, so page p fills lines p*9 to p*9+8, the last
                // page only up to the last seed's line.
                int nMaxLine = 9;
                for( int lineIndex = 0; lineIndex < nMaxLine && nMaxLine*JoypotInfo.Page + lineIndex < JoySys.mLines.Length; ++lineIndex ) {
                    MyJoyLine joyLine = JoySys.mLines[nMaxLine*JoypotInfo.Page + lineIndex];
                    // Each line is cleared before it is filled, so a resent page replaces the old
                    // data rather than merging with it.
                    joyLine.Clear();
                    // JoypotData is indexed by position within the page, not by absolute line.
                    JOYPOT_INFO Data = JoypotInfo.JoypotData[lineIndex];
                    int potCode = (int)Data.FlowerPotCode;
                    int nSeedCode = (int)Data.SeedCode;
                    // A zero pot code falls back to pot 60100000, so every filled line gets a pot.
                    if( potCode != 0){
                        joyLine.GetPot().Init(potCode);
                    }else{
                        joyLine.GetPot().Init(60100000);
                    }
                    if ( nSeedCode != 0 ) {
                        MySeed seed = joyLine.BuySeed( nSeedCode );
                        // The server's experience value overrides the local one.
                        seed.ForceExp((int)Data.JoyPotExp);

                        seed.mLastCareDate = TpUtil.LongToDateTime(Data.LastCareDate);
                        seed.mStartDate = TpUtil.LongToDateTime(Data.StartTime);
                        // A start date 999 or more years after the last care date is moved back by
                        // 1000 years.
                        if(seed.mStartDate.Year - seed.mLastCareDate.Year >= 999){// 돌려야할대 처리되지 않은 경우
                            seed.mStartDate = seed.mStartDate.AddYears(-1000);
                        }
                    }

                    for( int charSlot=0; charSlot < 3; ++charSlot ) {
                        if(  Data.CharCode[charSlot] != 0 ) {
                            MyChar c = joyLine.ForceAddChar( (int)(Data.CharCode[charSlot]) );
                            // The gift code is stored even when it is zero. Only nonzero codes
                            // raise a gift alarm, at absolute line Page*9 + lineIndex.
                            c.SetGiftCode( (int)Data.JoyPotGiftCode[charSlot]);
                            if( Data.JoyPotGiftCode[charSlot] != 0 ) {
                                JoySys.PushAlarm(JoyAlarm.EVENT.GIFT, nMaxLine*JoypotInfo.Page+lineIndex, c.mCharSlot );
                            }
                        }
                    }

                    joyLine.SetCurCharByCode( (int)Data.CurCharCode);
                }
            }

            if( JoypotInfo.AnsCode == (byte)ANS_JOYPOT_INFO.eAnsCode.INQUIRY_SUCCESS ){
                // Pages needed for all seeds, rounded up: (count + 8) / 9.
                int maxPage = (DataManager.GetSeedDataCount() + 8) / 9;
                // With 20 seeds maxPage is 3, so the chain runs through page 2 and lines 18 and 19
                // are filled too.
                if( JoypotInfo.Page < maxPage - 1 ){
                    int nPage = JoypotInfo.Page + 1;
                    SendREQ_JOYPOT_INFO(nPage);
                }else{
                    // On the last page these three requests are queued in this order, so server
                    // time is requested before the care end date, whose answer sends that time
                    // back.
                    ST<G5_NetMgr>.inst().add_SendPacketQ( new CallBackFunc( SendREQ_REPRESENTATIVE_JOYPOT_INFO ) );
                    ST<G5_NetMgr>.inst().add_SendPacketQ( new CallBackFunc( SendREQ_SERVERTIME_INFO ) );
                    ST<G5_NetMgr>.inst().add_SendPacketQ( new CallBackFunc( SendREQ_USER_JOYPOT_CARE_END_DATE_INFO ));
                }
            }
            else if( JoypotInfo.AnsCode == (byte)ANS_JOYPOT_INFO.eAnsCode.INQUIRY_NOT_LOAD ){
                // If the server has not loaded this page, the same page is requested again.
                SendREQ_JOYPOT_INFO(JoypotInfo.Page);
            }
            break;

        case 20105:
            ANS_REPRESENTATIVE_JOYPOT_INFO representative = new ANS_REPRESENTATIVE_JOYPOT_INFO(ref _ReceivedPacket);
            // Unlocked before any early return below.
            ST<G5_NetMgr>.inst().PacketUnLock(Packet.REQ_REPRESENTATIVE_JOYPOT_INFO);
            uint code = representative.JoypotCode;
            // Zero means there is no representative, so handling skips straight to the fallback
            // loop.
            if( code != 0 ){
                // Searches every line up to the seed count, checking seed slot -1 and character
                // slots 0 to 2. This assumes JoySys.mLines has at least that many entries.
                for( int lineIndex = 0; lineIndex < DataManager.GetSeedDataCount(); ++lineIndex ){
                    MyJoyLine joyLine = JoySys.mLines[lineIndex];
                    for( int charSlot = -1; charSlot < 3; ++charSlot){
                        IMyJoy joy = joyLine.GetJoy(charSlot);
                        if( joy != null && joy.mCode==representative.JoypotCode ){
                            JoySys.mCurLine = lineIndex;
                            joyLine.SetCurCharByCode(joy.mCode);
                            // A match only sets the current line and character; nothing is sent.
                            return;
                        }
                    }
                }
                // 대표가 비어있음.
                int relativeLine = 0;
                if( code >=60000000 ){
                    relativeLine = (int)code-60000000;
                }else{
                    relativeLine= ((int)(code-10000000))/3;
                }

                byte _Page = (byte)(relativeLine / 9);
                byte _Index = (byte)(relativeLine % 9);
                // After this request, the method still continues into the loop below.
                SendREQ_SELECT_JOYPOT_INDEX(_Page, _Index, 0);
            }

            // 대표보다는 조이팟씨드에 있는 값을 무조건 넣어준다..
            for( int lineIndex = 0; lineIndex < DataManager.GetSeedDataCount(); ++lineIndex ){
                MyJoyLine joyLine = JoySys.mLines[lineIndex];
                for( int charSlot = -1; charSlot < 3; ++charSlot){
                    IMyJoy joy = joyLine.GetJoy(charSlot);
                    if( joy != null ){
                        JoySys.mCurLine = lineIndex;
                        byte page = (byte)(JoySys.mCurLine / 9);
                        byte index = (byte)(JoySys.mCurLine % 9);
                        joyLine.SetCurCharSlot(charSlot);

                        int temp = joy.mCode;

                        REQ_REPRESENTATIVE_JOYPOT req = new REQ_REPRESENTATIVE_JOYPOT();
                        req.JoypotCode = (uint)joy.mCode;
                        req.PotCode = (uint)joyLine.GetPot().mData.mCode;
                        // 시드
                        if( joy.GetJoyType() == IMyJoy.Type.Seed ){
                            req.Representative_Type = 0;
                            MySeed seed = (MySeed)joy;
                            req.SeedLevel = (uint)seed.mLevel;
                            req.SeedState = (uint)(int)seed.mState;
                        }else{ // 캐릭터
                            req.Representative_Type = 1;
                        }                        
                        SendREQ_REPRESENTATIVE_JOYPOT(req);

                        ST<JoyNetMgr>.inst().SendREQ_SELECT_JOYPOT_INDEX(page, index, temp);
                        return;
                    }
                }
            }
            // Reached when no line up to the seed count holds a joy, in which case an empty
            // representative request is sent.
            ST<JoyNetMgr>.inst().SendREQ_REPRESENTATIVE_JOYPOT(new REQ_REPRESENTATIVE_JOYPOT());
            break;

        case 20103:
            {
            ANS_SERVERTIME_INFO tmpData = new ANS_SERVERTIME_INFO(ref _ReceivedPacket);
            ST<G5_NetMgr>.inst().PacketUnLock(Packet.REQ_SERVERTIME_INFO);

            // This stored server time is later sent back by
            // SendREQ_SET_USER_JOYPOT_CARE_END_DATE_INFO.
            JoySys.mCurServerDate = TpUtil.LongToDateTime(tmpData.CurrentServerTime);

            // 접속시의 시간을 불러올 때까지 lock
            Loading_Img.OffAll(Loading_Img.G5_eLock.SERVER_TIME_WAIT);
            break;
            }

        case 20055:
            {
            ANS_USER_JOYPOT_CARE_END_DATE_INFO tmpData = new ANS_USER_JOYPOT_CARE_END_DATE_INFO(ref _ReceivedPacket);
            ST<G5_NetMgr>.inst().PacketUnLock(Packet.REQ_USER_JOYPOT_CARE_END_DATE_INFO);

            // The server's care end date is handed to JoySys, then the current server time is sent
            // back as the new care end date.
            JoySys.SetLastUpdateServerDate(tmpData.CareEndDate);

            SendREQ_SET_USER_JOYPOT_CARE_END_DATE_INFO();

            mIsLogin = true;            
            
            break;
            }
        case 20148:                // 005-1-148 :  씨드 선물보내기 알림 (개별전파)
            {
            EVENT_SEND_SEED_GIFT EventSeedGift = new EVENT_SEND_SEED_GIFT( ref _ReceivedPacket );
            // The flag and the mark are updated even during play; only the popup is skipped then.
            GlobalMyInfo.m_bChangedGift = true;
            G5_OneLobby.inst.RefreshExclmataionMark();
            if( G5_OneLobby.inst.IsPlayingGameState()){
                break;
            }
            string giftName = StringMgr.GetName((int)EventSeedGift.GiftCode);
            string giftMsg = string.Format(StringMgr.GetDesc(70000166), EventSeedGift.GiftNickName, giftName );
            GlobalPopup.Popup( giftMsg );
            
            break;
            }
        case 20149:                // 005-1-149 :  캐릭 선물보내기 알림 (개별전파)
            {
            EVENT_SEND_CHAR_GIFT EventSendCharGift = new EVENT_SEND_CHAR_GIFT( ref _ReceivedPacket );
            GlobalMyInfo.m_bChangedGift = true;
            G5_OneLobby.inst.RefreshExclmataionMark();
            if( G5_OneLobby.inst.IsPlayingGameState()){
                break;
            }
            string giftName = StringMgr.GetName((int)EventSendCharGift.GiftCode);
            string giftMsg = string.Format(StringMgr.GetDesc(70000166), EventSendCharGift.GiftNickName, giftName );
            GlobalPopup.Popup( giftMsg );
            break;
            }
        case 20061:
            {
            ANS_UPDATE_JOYPOT_STATE joyState = new ANS_UPDATE_JOYPOT_STATE(ref _ReceivedPacket);
            ST<Util>.inst().Log( (ANS_UPDATE_JOYPOT_STATE.Ret)joyState.AnsCode );

            ST<G5_NetMgr>.inst().PacketUnLock( Packet.REQ_UPDATE_JOYPOT_STATE );

            if( joyState.AnsCode == (byte)ANS_UPDATE_JOYPOT_STATE.Ret.JOYPOT_STATE_UPDATE_SUCCESS ){
                // 주인없는 씨드를 만들 수 있다. 보내진 씨드코드가 실제로 존재하는지 확인 해야함.
                MySeed joySeed = JoySys.GetSeed(joyState.JoyPotSeedCode);
                // Coins and care state change only if the seed exists locally and the server
                // reports a coin deduction.
                if( joySeed != null && joyState.IsDecreaseCoin == 1 ) { 
                    GlobalMyInfo.m_nCoin = (int)joyState.Coin;
                    joySeed.CareComplete();
                }
            }else if( joyState.AnsCode == (byte)ANS_UPDATE_JOYPOT_STATE.Ret.JOYPOT_STATE_UPDATE_SHORTAGE_MONEY) { 
                GlobalPopup.Popup( 70000229 );
            }else{                
            }
            // The next queued state update, if any, is relocked and sent, so only one is ever in
            // flight. Find takes the earliest queued one.
            if( m_PacketList.Exists( p => p.ptcl == Packet.REQ_UPDATE_JOYPOT_STATE ) ) {
                ST<G5_NetMgr>.inst().PacketLock(Packet.REQ_UPDATE_JOYPOT_STATE);
                REQ_UPDATE_JOYPOT_STATE p = (REQ_UPDATE_JOYPOT_STATE)m_PacketList.Find( x=>x.ptcl==Packet.REQ_UPDATE_JOYPOT_STATE);
                p.SendData(ref ST<G5_NetMgr>.inst().m_pGameServer);
                m_PacketList.Remove(p);
            }
            break;
            }
        case 20063:
            ST<G5_NetMgr>.inst().PacketUnLock( Packet.REQ_UPDATE_JOYPOT_EXP );
            if( m_PacketList.Exists( p => p.ptcl == Packet.REQ_UPDATE_JOYPOT_EXP ) ) {
                // Resent through SendREQ_UPDATE_JOYPOT_EXP, which locks again because the lock was
                // just released.
                REQ_UPDATE_JOYPOT_EXP p = (REQ_UPDATE_JOYPOT_EXP)m_PacketList.Find( x=>x.ptcl==Packet.REQ_UPDATE_JOYPOT_EXP);
                SendREQ_UPDATE_JOYPOT_EXP(p);
                m_PacketList.Remove(p);
            }
            break;
        case 20099:
        case 20101:
		case 20067:
		case 20113:
            // These answer IDs are one above their request IDs, so subtracting 1 unlocks the
            // matching request.
            ST<G5_NetMgr>.inst().PacketUnLock( Packet_ID - 1 );
            break;
        }
    }

    /// <summary>
    /// Drops queued state and experience updates without sending them.
    /// </summary>
    public void ClearPacketList() {
        m_PacketList.Clear();
    }

    public void SendREQ_UPDATE_JOYPOT_STATE( REQ_UPDATE_JOYPOT_STATE p ) {
        // While one state update awaits its answer, new ones are queued instead of sent.
        if( ST<G5_NetMgr>.inst().IsPacketLock(Packet.REQ_UPDATE_JOYPOT_STATE)){
            m_PacketList.Add(p);
        }else{
            ST<G5_NetMgr>.inst().PacketLock(Packet.REQ_UPDATE_JOYPOT_STATE);
            p.SendData(ref ST<G5_NetMgr>.inst().m_pGameServer);
        }
    }
    public void SendREQ_UPDATE_JOYPOT_EXP( REQ_UPDATE_JOYPOT_EXP p ) {
        if( ST<G5_NetMgr>.inst().IsPacketLock(Packet.REQ_UPDATE_JOYPOT_EXP) ) {
            m_PacketList.Add(p);
        }else{
            ST<G5_NetMgr>.inst().PacketLock(Packet.REQ_UPDATE_JOYPOT_EXP);
            p.SendData(ref ST<G5_NetMgr>.inst().m_pGameServer);
        }
    }
    /// <summary>
    /// Locks and sends without checking the lock first, unlike the two queued senders above.
    /// </summary>
    public void SendREQ_UPDATE_JOYPOT_CREATE_CHAR( REQ_UPDATE_JOYPOT_CREATE_CHAR p ) {
        ST<G5_NetMgr>.inst().PacketLock(Packet.REQ_UPDATE_JOYPOT_CREATE_CHAR);
        p.SendData(ref ST<G5_NetMgr>.inst().m_pGameServer);
    }
    public void SendREQ_BUY_JOYPOT_SEED( REQ_BUY_JOYPOT_SEED p ) {
        ST<G5_NetMgr>.inst().PacketLock(Packet.REQ_BUY_JOYPOT_SEED);
        p.SendData(ref ST<G5_NetMgr>.inst().m_pGameServer);
    }
    
    public void SendREQ_REPRESENTATIVE_JOYPOT( REQ_REPRESENTATIVE_JOYPOT p ) {
        ST<G5_NetMgr>.inst().PacketLock(Packet.REQ_REPRESENTATIVE_JOYPOT);
        p.SendData(ref ST<G5_NetMgr>.inst().m_pGameServer);
    }
    public void SendREQ_BUY_JOYPOT_POT( REQ_BUY_JOYPOT_POT p ) {
        ST<G5_NetMgr>.inst().PacketLock(Packet.REQ_BUY_JOYPOT_POT);
        p.SendData(ref ST<G5_NetMgr>.inst().m_pGameServer);
    }
    public void SendREQ_DEL_JOYPOT_SEED( REQ_DEL_JOYPOT_SEED p ) {
        ST<G5_NetMgr>.inst().PacketLock(Packet.REQ_DEL_JOYPOT_SEED);
        p.SendData(ref ST<G5_NetMgr>.inst().m_pGameServer);
    }
    public void SendREQ_DEL_CHARACTER( REQ_DEL_CHARACTER p ) {
        ST<G5_NetMgr>.inst().PacketLock(Packet.REQ_DEL_CHARACTER);
        p.SendData(ref ST<G5_NetMgr>.inst().m_pGameServer);
    }

	public void SendREQ_BUY_JOYPOT_SPECIAL_ITEM( REQ_BUY_JOYPOT_SPECIAL_ITEM p ) {
        // Unlike the queued senders, a purchase made while its type is locked is dropped.
        if( ST<G5_NetMgr>.inst().IsPacketLock(Packet.REQ_BUY_JOYPOT_SPECIAL_ITEM)){
            return;
        }

        ST<G5_NetMgr>.inst().PacketLock(Packet.REQ_BUY_JOYPOT_SPECIAL_ITEM);
        p.SendData(ref ST<G5_NetMgr>.inst().m_pGameServer);
    }
    

    public void SendREQ_SELECT_JOYPOT_INDEX( int _Page, int _Index, int _Select_Index ) {
        REQ_SELECT_JOYPOT_INDEX p = new REQ_SELECT_JOYPOT_INDEX();
        // Page and index are narrowed to bytes.
        p.Page = (byte)_Page; 
        p.Index = (byte)_Index;
        p.Select_Index = (uint)_Select_Index;

        ST<G5_NetMgr>.inst().PacketLock(Packet.REQ_SELECT_JOYPOT_INDEX);
        p.SendData(ref ST<G5_NetMgr>.inst().m_pGameServer);
    }

    public void SendREQ_SET_USER_JOYPOT_CARE_END_DATE_INFO() {
        REQ_SET_USER_JOYPOT_CARE_END_DATE_INFO p = new REQ_SET_USER_JOYPOT_CARE_END_DATE_INFO();
        // Uses the time set by the server-time answer, and is sent without a lock.
        p.CareEndDate = TpUtil.DateTimeToLong(JoySys.mCurServerDate);
        p.SendData(ref ST<G5_NetMgr>.inst().m_pGameServer);
    }

    /// <summary>
    /// Gift events are sent without locking.
    /// </summary>
    public void SendEVENT_SEND_SEED_GIFT( EVENT_SEND_SEED_GIFT p ) {
        p.SendData(ref ST<G5_NetMgr>.inst().m_pGameServer);
    }
    public void SendEVENT_SEND_CHAR_GIFT( EVENT_SEND_CHAR_GIFT p ) {
        p.SendData(ref ST<G5_NetMgr>.inst().m_pGameServer);
    }
    public void SendREQ_MY_SEND_JOYPOT_GIFT( REQ_MY_SEND_JOYPOT_GIFT p ) {
        ST<G5_NetMgr>.inst().PacketLock(Packet.REQ_MY_SEND_JOYPOT_GIFT);
        p.SendData(ref ST<G5_NetMgr>.inst().m_pGameServer);
    }
    public void SendREQ_DEL_JOYPOT_GIFTCODE( REQ_DEL_JOYPOT_GIFTCODE p ) {
        ST<G5_NetMgr>.inst().PacketLock(Packet.REQ_DEL_JOYPOT_GIFTCODE);
        p.SendData(ref ST<G5_NetMgr>.inst().m_pGameServer);
    }
    public void SendREQ_REPRESENTATIVE_JOYPOT_INFO()
    {
        ST<G5_NetMgr>.inst().PacketLock(Packet.REQ_REPRESENTATIVE_JOYPOT_INFO);
        REQ_REPRESENTATIVE_JOYPOT_INFO p = new REQ_REPRESENTATIVE_JOYPOT_INFO();
        p.SendData(ref ST<G5_NetMgr>.inst().m_pGameServer);
    }

    public void SendREQ_SERVERTIME_INFO()
    {
        ST<G5_NetMgr>.inst().PacketLock(Packet.REQ_SERVERTIME_INFO);
        REQ_SERVERTIME_INFO p = new REQ_SERVERTIME_INFO();
        p.SendData(ref ST<G5_NetMgr>.inst().m_pGameServer);
    }
    public void SendREQ_USER_JOYPOT_CARE_END_DATE_INFO()
    {
        ST<G5_NetMgr>.inst().PacketLock(Packet.REQ_USER_JOYPOT_CARE_END_DATE_INFO);
        REQ_USER_JOYPOT_CARE_END_DATE_INFO p = new REQ_USER_JOYPOT_CARE_END_DATE_INFO();
        p.SendData(ref ST<G5_NetMgr>.inst().m_pGameServer);
    }

	/// <summary>
	/// Page requests are sent without locking.
	/// </summary>
	public void SendREQ_JOYPOT_INFO(int _Page) {
        REQ_JOYPOT_INFO p = new REQ_JOYPOT_INFO();
        p.Page = _Page;
       p.SendData(ref ST<G5_NetMgr>.inst().m_pGameServer);
    }

    public void StartLogin() {
        mIsLogin = false;
        // Alarms are cleared before page 0 is requested, because the page answers push gift alarms
        // again.
        JoySys.mAlarms.Clear(); 
        SendREQ_JOYPOT_INFO(0);
    }
}
