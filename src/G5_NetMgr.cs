/*
 * Runs the client's network login flow and dispatches every game-server answer. Start_Rout_Server
 * connects to the routing server, and its answer leads to a channel list. Set_ANS_ENTRANCE_INFO
 * connects to the first channel that is not full and sends REQ_GAME_CONNECTION. A successful
 * ANS_GAME_CONNECTION fills m_qSendList with follow-up requests, and one of them runs after each
 * received game packet, so every request waits for a prior answer. The emblem pages end the chain
 * in Finish_Game_Connection_Process. Process and CheckWaitingTime_ReserveReConnect use
 * Time.deltaTime, so their owner must call them once per frame to drive the connect timeout and
 * the reserved reconnect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Messenger;

public class G5_NetMgr : NetManager
{
    /// <summary>
    /// Timeout in seconds for one connection attempt. TurnOn_WatingConnectSuccess copies it into
    /// WaitingDelay each time a new attempt starts.
    /// </summary>
    public const int    MAX_DELAY_TO_CONNECT_SUCCESS = 13;
    /// <summary>
    /// Seconds left before Process gives up on the current attempt. It only decreases while
    /// IsTryOnline is true, and it is reset rather than resumed when a new attempt starts.
    /// </summary>
    public float WaitingDelay = MAX_DELAY_TO_CONNECT_SUCCESS;

    /// <summary>
    /// Index into fbUtil.m_Friends where the next existence check batch begins. Start_Rout_Server
    /// resets it to 0, and each successful ANS_EXIST_GAMEDB_BY_MEBER_NUMBER answer advances it by
    /// 100.
    /// </summary>
    public int ReqFriendInfo_Index = 0;
    /// <summary>
    /// True while a connection attempt is pending. Process counts WaitingDelay down only while this
    /// is set, and TurnOff_WatingConnectSuccess clears it on success, failure or timeout.
    /// </summary>
    public bool IsTryOnline = false;

    /// <summary>
    /// Channel user count at or above which Set_ANS_ENTRANCE_INFO skips a channel as full.
    /// </summary>
    int UserCount_Full = 400;
    /// <summary>
    /// Gate for Execute_ReceivedGamePacket: while false, every game packet except
    /// PTCL_ANS_GAME_CONNECTION is ignored. Only a success code in Set_ANS_GAME_CONNECTION sets it;
    /// disconnects, reconnects and failed answers clear it.
    /// </summary>
    public bool m_IsGameServerConnectSuccess = false;

    /// <summary>
    /// Channel list from the latest ANS_ENTRANCE_INFO. ReConnectGameServer needs it to turn a
    /// channel id into an address and fails while it is still null.
    /// </summary>
    ServerChannelInfo   m_ChannelInfo = null;
    /// <summary>
    /// Address of the game server currently in use. A connect sets it, and DisConnectGameServer
    /// empties it together with the port.
    /// </summary>
    public string m_strCurGameServerIP = string.Empty;
    public int m_nCurGameServerPort = 0;

    /// <summary>
    /// One-shot callback that Finish_Game_Connection_Process invokes and then clears. A disconnect
    /// or the connect timeout drops it unrun by setting it to null.
    /// </summary>
    public CallBackFunc m_CallBack_AfterFinish_Game_Connection_Process = null;
    public string       m_CallBack_description = string.Empty;
    
    /// <summary>
    /// Next emblem page to request. Pages 0 to 3 are fetched one after another by the
    /// PTCL_ANS_EMBLEM_INFO handler.
    /// </summary>
    public int mCurEmbPage = 0;

    /// <summary>
    /// Time of the last accepted game connection answer. DisConnectGameServer sets it to
    /// DateTime.MinValue, so the elapsed-time getter then returns a very large number.
    /// </summary>
    DateTime m_lastGameServerConnection = DateTime.Now;
    DateTime m_lastGameServerEmblemData = DateTime.Now;
    /// <summary>
    /// Milliseconds since m_lastGameServerConnection. After a disconnect the stored MinValue makes
    /// this span the whole calendar range, so callers comparing against a threshold see it as long
    /// expired.
    /// </summary>
    public double GetMilliseconds_LastGameServerConnection()
    {
        return (DateTime.Now - m_lastGameServerConnection).TotalMilliseconds;
    }
    /// <summary>
    /// Milliseconds since the emblem data was last completed. It is reset by the setter below and
    /// set to MinValue on disconnect.
    /// </summary>
    public double GetMilliseconds_LastGameServerEmblemData()
    {
        return (DateTime.Now - m_lastGameServerEmblemData).TotalMilliseconds;
    }
    /// <summary>
    /// Stamps the current time. Called when the fourth emblem page has been processed.
    /// </summary>
    public void SetMilliseconds_LastGameServerEmblemData()
    {
        m_lastGameServerEmblemData = DateTime.Now;
    }


    /// <summary>
    /// Replaces any earlier callback, so only the latest registration runs. Passing null cancels
    /// the pending one. The description is used only in log lines.
    /// </summary>
    public void SetCallBack_Finish_Game_Connection_Process( CallBackFunc _pCallBack, string _desc )
    {
        ST<Util>.inst().Log("SetCallBack_Finish_Game_Connection_Process : [" + _desc + "]");
        m_CallBack_AfterFinish_Game_Connection_Process      = _pCallBack;
        m_CallBack_description = _desc;
    }

    /// <summary>
    /// Seconds left on a reserved reconnect. CheckWaitingTime_ReserveReConnect counts it down only
    /// while m_IsWaitingReConnect is true.
    /// </summary>
    public float    m_WaitingTime_RC        = 0;
    public bool     m_IsWaitingReConnect    = false; 
    /// <summary>
    /// Stops a pending reserved reconnect by clearing both timer fields. The caller byte only tags
    /// the log line.
    /// </summary>
    public void Cancel_ReserveReConnect( byte _Caller )
    {
        ST<Util>.inst().Log("Cancel_ReserveReConnect Caller :" + _Caller);
        m_IsWaitingReConnect = false;
        m_WaitingTime_RC = 0;
    }
    /// <summary>
    /// Cancels the reserved timer first, so a countdown that reaches zero fires the reconnect once
    /// instead of on every later frame. The flag picks the automatic or the manual reconnect path
    /// of Connect_Img.
    /// </summary>
    private void ReConnectServerBy(bool _IsAuto)
    {
        Cancel_ReserveReConnect(2);

        ST<Util>.inst().Log("ReConnectServerBy _IsAuto : " + _IsAuto );
        if (_IsAuto)
            Connect_Img.Try_Auto();
        else
            Connect_Img.Try_Manual(G5_OneLobby.E_LOBBY_TYPE.NONE, 1);
    }
    /// <summary>
    /// Arms the reconnect countdown for _Sec seconds. Calling it again restarts the countdown with
    /// the new value. It does nothing for the default user.
    /// </summary>
    public void ReConnect_Reserve( float _Sec )
    {
        if (GlobalMyInfo.IsDefaultUser())
            return;

        m_IsWaitingReConnect    = true;
        m_WaitingTime_RC        = _Sec;
        
        ST<Util>.inst().Log("ReConnect_Reserve");
    }
    /// <summary>
    /// Starts a manual reconnect at once, without any countdown. The caller byte is only logged.
    /// </summary>
    public void ManualReConnect( byte _Caller )
    {
        ST<Util>.inst().Log( "ManualReConnect : " + _Caller );
        ReConnectServerBy(false);
    }
    /// <summary>
    /// Per-frame countdown for ReConnect_Reserve. For example, with _Sec 3 at 60 frames per second,
    /// the reconnect starts after about 180 calls. ReConnectServerBy then clears the flag, so it
    /// does not repeat.
    /// </summary>
    public void CheckWaitingTime_ReserveReConnect()
    {
        if (m_IsWaitingReConnect == false)
            return;

        m_WaitingTime_RC -= Time.deltaTime;
        if (m_WaitingTime_RC <= 0)
        {
            ST<Util>.inst().Log("Auto ReConnect!!!! ");
            ReConnectServerBy(true);
        }
    }

    #region SEND
    /// <summary>
    /// FIFO of deferred calls. Execute_ReceivedGamePacket runs at most one entry after each packet
    /// it handles, so each queued request goes out only after some answer arrives.
    /// Start_Rout_Server, DisConnectGameServer and the failed reentry paths empty it.
    /// </summary>
    Queue<ReserveFunction> m_qSendList = new Queue<ReserveFunction>();
    /// <summary>
    /// Queues a call taking one string. Call_SendPacketQueue picks this delegate only when num is
    /// null and str is not null, so the string must be non-null for this entry to reach _pCallBack.
    /// </summary>
    public void add_SendPacketQ( CallBack_After_Receive_str _pCallBack, string _str )
    {
        ReserveFunction _func   = new ReserveFunction();
        _func.pCallBack_str     = _pCallBack;
        _func.str               = _str;
        m_qSendList.Enqueue(_func);
        
    }
    /// <summary>
    /// Queues a call with no arguments. Both num and str stay null, so the dispatcher runs
    /// pCallBack.
    /// </summary>
    public void add_SendPacketQ( CallBackFunc _pCallBack )
    {
        ReserveFunction _func   = new ReserveFunction();
        _func.pCallBack         = _pCallBack;
        m_qSendList.Enqueue(_func);
    }
    /// <summary>
    /// Copies the values so later changes to the caller's array do not affect the queued call. The
    /// dispatcher picks a delegate by array length, so this overload needs exactly one value; for
    /// example, new int[1] { 0 } requests adventure stage 0.
    /// </summary>
    public void add_SendPacketQ( CallBack_After_Receive1 _pCallBack, int[] _pValue )
    {
        ReserveFunction _func   = new ReserveFunction();
        int _Num = _pValue.Length;
        _func.num               = new int[_Num];
        for(int n=0; n<_Num; n++)
            _func.num[n] = _pValue[n];

        _func.pCallBack1        = _pCallBack;
        m_qSendList.Enqueue(_func);
    }
    /// <summary>
    /// Two-argument variant. The array must hold exactly two values for pCallBack2 to be chosen;
    /// for example, {m_MaxMeter, 0} for the dungeon max point update.
    /// </summary>
    public void add_SendPacketQ( CallBack_After_Receive2 _pCallBack, int[] _pValue )
    {
        ReserveFunction _func   = new ReserveFunction();
        int _Num = _pValue.Length;
        _func.num               = new int[_Num];
        for(int n=0; n<_Num; n++)
            _func.num[n] = _pValue[n];

        _func.pCallBack2        = _pCallBack;
        m_qSendList.Enqueue(_func);
    }
    /// <summary>
    /// Three-argument variant, chosen only when the copied array has length 3.
    /// </summary>
    public void add_SendPacketQ( CallBack_After_Receive3 _pCallBack, int[] _pValue )
    {
        ReserveFunction _func   = new ReserveFunction();
        int _Num = _pValue.Length;
        _func.num               = new int[_Num];
        for(int n=0; n<_Num; n++)
            _func.num[n] = _pValue[n];

        _func.pCallBack3        = _pCallBack;
        m_qSendList.Enqueue(_func);
    }
    /// <summary>
    /// Drops every queued call that has not run yet. Used when a new login or a failed reentry
    /// makes the earlier plan obsolete.
    /// </summary>
    public void clear_SendPacketQ()
    {
        m_qSendList.Clear();
    }
    /// <summary>
    /// Runs the oldest queued call, or nothing when the queue is empty. The argument count decides
    /// the delegate: 0 picks pCallBack or pCallBack_str, and 1 to 3 pick the matching arity. An
    /// entry with any other length is dequeued and dropped without a call.
    /// </summary>
    void Call_SendPacketQueue()
    {
        if (m_qSendList.Count == 0)
            return;

        ReserveFunction _func   = m_qSendList.Dequeue();
        int _Num                = 0;
        if (_func.num != null)
            _Num                = _func.num.Length;

        switch(_Num)
        {
        case 0: 
            if (_func.str == null)
                _func.pCallBack();
            else
                _func.pCallBack_str(_func.str);
            break;
        case 1:
            _func.pCallBack1(_func.num[0]);
            break;
        case 2:
            _func.pCallBack2(_func.num[0], _func.num[1]);
            break;
        case 3:
            _func.pCallBack3(_func.num[0], _func.num[1], _func.num[2]);
            break;
        }
    }
    #endregion




    /// <summary>
    /// Checks the platform friend list against the game database one batch at a time. Each call
    /// sends one request, and the answer handler advances the index and calls back here. Once the
    /// index passes the list size, it records the friend count and starts the friend rank check
    /// instead of sending.
    /// </summary>
    void CheckingFriendList()
    {
        int _FBListCount = fbUtil.m_Friends.Count;
        ST<Util>.inst().Log("---------CheckingFriendList ReqIndex :" + ReqFriendInfo_Index + ",FbCount : " + _FBListCount );

        if (ReqFriendInfo_Index >= _FBListCount)
        {
            ST<Util>.inst().Log("---------CheckingFriendList Over!!");
            GlobalMyInfo.m_nFriendCount = Friends.GetCount();
            RankMgr_Friends.Checking_ByServer();
            return;
        }

        // The batch array is zero-filled first, so in a short last batch the unused slots are sent
        // as 0. For example, with 250 friends and index 200, slots 0 to 49 carry ids and the rest
        // stay 0.
        long[] _FbID_List = new long[Constants.REQ_EXIST_FRIEND_100];
        for (int i = 0 ;i < Constants.REQ_EXIST_FRIEND_100 ; i++)
            _FbID_List[i] = 0 ;

        for ( int i = 0 ; i < Constants.REQ_EXIST_FRIEND_100 ; i++ )
        {
            
            // Stops copying at the end of the friend list, so the index never reads past
            // fbUtil.m_Friends.
            if (ReqFriendInfo_Index + i >= _FBListCount)
                break;

            _FbID_List[i] = fbUtil.m_Friends[ReqFriendInfo_Index + i].id;
        }
        SendREQ_EXIST_GAMEDB_BY_MEBER_NUMBER(_FbID_List);
    }
    /// <summary>
    /// Handles the answer for the batch that starts at ReqFriendInfo_Index. On success it adds
    /// every friend the server marks as existing, then moves to the next batch. Any other answer
    /// code shows a popup and returns to the login scene, which ends the chain.
    /// </summary>
    void Set_ANS_EXIST_GAMEDB_BY_MEBER_NUMBER( ref PACKET _ReceivedPacket )
    {
        ANS_EXIST_GAMEDB_BY_MEBER_NUMBER _Recvdpacket = new ANS_EXIST_GAMEDB_BY_MEBER_NUMBER( ref _ReceivedPacket );

        ST<Util>.inst().Log("ANS_EXIST_GAMEDB_BY_MEBER_NUMBER AnsCode : " + (ANS_EXIST_GAMEDB_BY_MEBER_NUMBER.eAnsCode)_Recvdpacket.AnsCode + ",FBCount :"+ fbUtil.m_Friends.Count );

        if (_Recvdpacket.AnsCode == 0)
        {
            string _strDebug = string.Empty;
            int FB_Friend_Count = fbUtil.m_Friends.Count;

            for ( int i = 0 ; i < Constants.REQ_EXIST_FRIEND_100; i++ )
            {
                int fb_friend_index = ReqFriendInfo_Index + i;

                // An existence flag that points past the end of the friend list is logged and ends
                // the scan of this batch.
                if ( _Recvdpacket.IsExist[i] == 1 )
                {
                    if (fb_friend_index >= FB_Friend_Count)
                    {
                        ST<Util>.inst().Log(" ANS_EXIST_GAMEDB_BY_MEBER_NUMBER Error!!  , index :" + fb_friend_index + ",FBCount :"+FB_Friend_Count);
                        break;
                    }

                    PersonData _Person = fbUtil.m_Friends[fb_friend_index];
                    // Adds the friend by platform id and name.
                    Friends.Add( _Person.id, _Person.name ); //DB에 정보가 있는 경우, 
                }
                
                // The per-slot debug text is built only while logging is on, so the string work is
                // skipped otherwise.
                if (ST<Util>.inst().IsLoging == true && fb_friend_index < FB_Friend_Count)
                {
                    PersonData _Person = fbUtil.m_Friends[fb_friend_index];
                    _strDebug += "\n["+i+"] ,index :"+fb_friend_index+",Exist : " + _Recvdpacket.IsExist[i] + ", id:" + _Person.id + ", name:" + _Person.name;
                }
            }

            ST<Util>.inst().Log( _strDebug );

            // Advancing before the recursive call makes CheckingFriendList send the next window,
            // or finish once the index reaches the list size.
            ReqFriendInfo_Index += 100;

            CheckingFriendList();
        }
        else
        {
            GlobalPopup.Popup( 70000213 );
            ST<Util>.inst().Reset_n_PopUp_n_MoveLoginScene( true );
        }
    }
    /// <summary>
    /// Handles the answer to joining a friend's room. On success it closes the item shop and
    /// requests the room's user list. It resets equipment and switches to the friend multiplayer
    /// scene only when we are not the invite's host.
    /// </summary>
    void Set_ANS_INSERT_FRIEND_GAMEROOM( ref PACKET _ReceivedPacket ) 
    {
        ANS_INSERT_FRIEND_GAMEROOM _Recvdpacket = new ANS_INSERT_FRIEND_GAMEROOM(ref _ReceivedPacket);
        ST<Util>.inst().Log("ANS_INSERT_FRIEND_GAMEROOM AnsCode : " + (ANS_INSERT_FRIEND_GAMEROOM.eAnsCode)_Recvdpacket.AnsCode );

        if (_Recvdpacket.AnsCode == 0)
        {
            G5_ItemShop.Release(false);

            G5_ItemShop.m_Opened = false;

            // True when the stored invite names us as host. In that case the equip reset and the
            // scene switch below are skipped.
            bool IsChanged = GlobalMyInfo.m_Invite.Host_Name == GlobalMyInfo.m_NickName ? true : false;

            if (IsChanged == false)
            {
                GlobalMyInfo.Clear_EquipItem(true);
                G5_ItemShop.Release(false);

                GlobalMyInfo.m_IsFightToFriend = true;
                // The map difficulty from the answer is cast to MapData_Multi.Difficulty and
                // stored for the room we just joined.
                GlobalMyInfo.m_MapDiffiCulty = (MapData_Multi.Difficulty)_Recvdpacket.Map_Difficulty;
                G5_OneLobby.inst.SetCurSceneSettingMainPrevScene (G5_OneLobby.E_LOBBY_TYPE.MULTI_LOBBY);
                G5_OneLobby.inst.SetCurScene (G5_OneLobby.E_LOBBY_TYPE.MULTI_FRIEND);
            }

            SendREQ_GAMEROOMUSER_LIST();
        }
        else
        {
            GlobalPopup.Popup( 70000128 );
        }
    }


    /// <summary>
    /// Handles the game server's connection answer. It stores the service URLs, may stop for a
    /// check page, refreshes or abandons the wait state, then branches on the answer code. After
    /// the switch, m_IsGameServerConnectSuccess decides between a monthly rank check and a full
    /// teardown of both servers.
    /// </summary>
    void Set_ANS_GAME_CONNECTION( ref PACKET _ReceivedPacket )
    {
        ANS_GAME_CONNECTION _Recvdpacket = new ANS_GAME_CONNECTION( ref _ReceivedPacket );
        ST<Util>.inst().Log("ANS_GAME_CONNECTION " +
                                "AnsCode :" + (ANS_GAME_CONNECTION.eAnsCode)_Recvdpacket.AnsCode + "\n" +
                                "InsertType : " + (ANS_GAME_CONNECTION.eInsertType)_Recvdpacket.InsertType + "\n" +
                                "InsertAnsCode :" + (ANS_GAME_CONNECTION.eInsertAnsCode)_Recvdpacket.InsertAnsCode + "\n" +
                                "IsCheck :" + _Recvdpacket.IsCheck +",CheckUrl : "+ _Recvdpacket.CheckURL + "\n" +
                                "IsNotice :" + _Recvdpacket.IsNotice +",NoticeUrl : "+ _Recvdpacket.NoticeURL + "\n" +
                                "DownLoadURL : " + _Recvdpacket.Download_Url );


        GlobalMyInfo.m_Url_Check    = _Recvdpacket.CheckURL;
        GlobalMyInfo.m_Url_Notice   = _Recvdpacket.NoticeURL;
        GlobalMyInfo.m_Url_DownLoad = _Recvdpacket.Download_Url;

        // When the server reports a check and this is not an automatic connect, the check page is
        // shown and the game server is dropped. Returning here skips every later step of the
        // handler.
        if (fbUtil.m_IsAutoConnect == false && _Recvdpacket.IsCheck == 1)
        {
            fbUtil.WebView(GlobalMyInfo.m_Url_Check);
            DisConnectGameServer(0);
            return;
        }

        // Answer codes 0 and 1 refresh the last connection time. Any other code stops the timeout
        // countdown and hides the loading images.
        if (_Recvdpacket.AnsCode == 0 || _Recvdpacket.AnsCode == 1)
            m_lastGameServerConnection = DateTime.Now;
        else
        {
            TurnOff_WatingConnectSuccess(9);
            Loading_Img.OffAll(19);
        }
        
        //일단 여기서 OFF 하고 , UID가 정상적으로 온 후 True 활성화
        m_IsGameServerConnectSuccess = false;
        // Cleared before the switch so that only the new-character branch sets it again.
        GlobalMyInfo.m_IsConnect_MakeCharacter = false;
        switch ((ANS_GAME_CONNECTION.eAnsCode)_Recvdpacket.AnsCode)
        {
        // New character: stores UID and last login date, opens the packet gate, and queues the
        // start-up requests with an extra offline coin grant.
        case ANS_GAME_CONNECTION.eAnsCode.MAKE_CHAR_SUCCESS_CONNECTION:
            
            ST<Util>.inst().Log("MAKE_CHAR_SUCCESS_CONNECTION UID________ " + _Recvdpacket.UID + "__ Nick : _______" + GlobalMyInfo.m_NickName );

            {
                GlobalMyInfo.m_IsConnect_MakeCharacter = true;
                GlobalMyInfo.m_UID = _Recvdpacket.UID;
                GlobalMyInfo.m_LastLoginDate = _Recvdpacket.LastLoginDate;

                m_IsGameServerConnectSuccess = true;

                Reserve_Packet_After_Game_Connection_Success_Make_Char();
                break;
            }
        // Existing character: opens the packet gate, then InsertType decides whether to re-enter a
        // game room, join a friend's room, or queue the normal lobby requests.
        case ANS_GAME_CONNECTION.eAnsCode.SUCCESS_CONNECTION:
            
            ST<Util>.inst().Log("SUCCESS_CONNECTION UID________ " + _Recvdpacket.UID + "__ Nick : _______" + GlobalMyInfo.m_NickName );

            GlobalMyInfo.m_UID = _Recvdpacket.UID;
            GlobalMyInfo.m_LastLoginDate = _Recvdpacket.LastLoginDate;

            m_IsGameServerConnectSuccess = true;

            switch ((ANS_GAME_CONNECTION.eInsertType)_Recvdpacket.InsertType)
            {
            case ANS_GAME_CONNECTION.eInsertType.INSERT_TYPE_GAME:
                // InsertAnsCode 0 means the room can be re-entered. Otherwise the game is treated
                // as abnormally exited: the queue is rebuilt with the lobby requests, popups are
                // closed and pending game commands are cleared.
                if (_Recvdpacket.InsertAnsCode == 0)
                {
                    SendREQ_REENTRY_GAMEROOM();
                }
                else
                {
                    Loading_Img.OffAll(20);
                    clear_SendPacketQ();
                    Reserve_Packet_After_Game_Connection_Success();
                    GlobalMyInfo.Set_IsAbnormalGameExit(true,0);
                    GlobalPopup.Just_ShutDown();
                    G5_OneLobby.inst.m_GameMain.PushCommand_Clear();
                }
                break;

            case ANS_GAME_CONNECTION.eInsertType.INSERT_TYPE_FRIEND:
                // Uses the room id stored when the invite was accepted.
                SendREQ_INSERT_FRIEND_GAMEROOM( GlobalMyInfo.m_Invite.Room_ID );
                break;

            case ANS_GAME_CONNECTION.eInsertType.INSERT_TYPE_LOBBY:
                Reserve_Packet_After_Game_Connection_Success();
                break;
            }
            break;

        // This and the following failure codes leave m_IsGameServerConnectSuccess false, so the
        // block after the switch also disconnects both servers and marks the login as failed.
        // Popups are skipped for automatic connects.
        case ANS_GAME_CONNECTION.eAnsCode.MODIFY_USER:
            if (fbUtil.m_IsAutoConnect == false)
                GlobalPopup.PopupNetwork(70000205,"ANS_GAME_CONNECTION");
            
            G5_OneLobby.inst.ClearReserveLoginNextAction(1);
            break;

        // A blocked user is reset, any reserved reconnect is cancelled, and the client returns to
        // the login scene before the popup is shown.
        case ANS_GAME_CONNECTION.eAnsCode.BLOCK_USER:
            ST<Util>.inst().Reset();
            ST<G5_NetMgr>.inst().Cancel_ReserveReConnect(5);
            G5_OneLobby.inst.CallBack_Move_Scene_Login_SetState_LoginFailed(true);
            GlobalPopup.Just_ShutDown();
            GlobalPopup.Popup(70000002);            //BLOCK
            break;

        case ANS_GAME_CONNECTION.eAnsCode.FAIL_CHANNEL_FULL:
            if (fbUtil.m_IsAutoConnect == false)
                GlobalPopup.Popup(70000003);
            
            G5_OneLobby.inst.ClearReserveLoginNextAction(1);
            break;

        // On a protocol version mismatch, the popup's close action runs
        // Different_PTCL_Must_GoAppStore.
        case ANS_GAME_CONNECTION.eAnsCode.FAIL_PROTOCOL_VERSION:
            GlobalPopup.Popup( 70000169, ePopupStyle._JustClose , G5_OneLobby.inst.Different_PTCL_Must_GoAppStore );
            break;

        case ANS_GAME_CONNECTION.eAnsCode.NO_CHANGE_SERVER_INFO:
        case ANS_GAME_CONNECTION.eAnsCode.CHANGE_SERVER_INFO:
            if (fbUtil.m_IsAutoConnect == false)
                GlobalPopup.Popup(70000170);
            
            G5_OneLobby.inst.ClearReserveLoginNextAction(1);
            break;
        // Unknown codes are only logged. The failure path after the switch still runs because the
        // success flag is false.
        default:
            ST<Util>.inst().Log("Fail:"+_Recvdpacket.AnsCode);
            break;
        }

        
        // Runs a monthly rank reset at most once per calendar month, on the first day from 06:00
        // local time. For example, a connect at 07:00 on the 1st, with 4 stored and month 5 now,
        // resets the ranking data and stores 5. A later connect the same month sees 5 and skips
        // it.
        if( m_IsGameServerConnectSuccess )
        {
            DateTime _today = DateTime.Now;
            int _curMonth = _today.Year * 100 + _today.Month;

            if (     _today.Month != GlobalMyInfo.mLastRankResetNoticedMonth
                &&   _today.Day == 1 && _today.Hour >= 6 )
            {
                ST<Util>.inst().Log("======== m_MaxMeter = 0 reset because check value different in NetMgr ===========");

                GlobalMyInfo.mLastRankResetNoticedMonth = _today.Month;
    
                GlobalMyInfo.Reset_ByRanking_InitializeDay();
                RankMgr_Friends.Initialze();
    
                GlobalPopup.Popup( 70000194 );
            }
        }
        else
        {
            // Failure path: hides loading, leaves both servers and puts the lobby into the
            // login-failed state.
            Loading_Img.OffAll(60);

            DisConnectRoutServer((byte)1);
            DisConnectGameServer(1);
            G5_OneLobby.inst.SetStateLoginFail();
        }


        // The notice page is shown last, and only for non-automatic connects. It still appears
        // after a failed connection.
        if (fbUtil.m_IsAutoConnect == false && _Recvdpacket.IsNotice == 1)
        {
            fbUtil.WebView(GlobalMyInfo.m_Url_Notice);
        }
    }

    /// <summary>
    /// Starts a fresh login at the routing server and returns whether the routing connection was
    /// opened. It resets the friend index, any reserved reconnect, the deferred queue and the
    /// packet locks before the network check, so none of that state survives into the new attempt.
    /// On success, the next step happens in Execute_ReceivecRoutPacket.
    /// </summary>
    public bool Start_Rout_Server()
    {
        ReqFriendInfo_Index = 0;
        ST<Util>.inst().Log("StartRoutserver() start ");

        Cancel_ReserveReConnect(1);
        //예약된 패킷 비우기 (Reset)
        clear_SendPacketQ();
        
        InitPacketLock();
        if (ST<Util>.inst().Is_3G_or_WIFI() == false)
        {
            ST<Util>.inst().Log("StartRoutserver : if (ST<Util>.inst().Is_3G_or_WIFI() == false)");
            return false;
        }

        // A plain ServerScript instance is the fallback when no G5_Script object is found. Its IP
        // then comes from its own Get_IP.
        ServerScript    pScriptServer   = new ServerScript();
        GameObject      pScriptObj      = GameObject.Find( "G5_Script" );
        if (pScriptObj)
        {
            pScriptServer = pScriptObj.GetComponent<ServerScript>();
        }

        // The chosen IP is stored for the session and written back into the script before
        // connecting.
        GlobalMyInfo.m_LoginIP = pScriptServer.Get_IP();
        pScriptServer.RoutingServer_IP     = GlobalMyInfo.m_LoginIP;

        // The timeout countdown starts before connecting so that a routing or channel stage that
        // never answers is abandoned by Process. A failed connect stops it again at once.
        TurnOn_WatingConnectSuccess(0);

        if (ConnectRoutServer( pScriptServer.RoutingServer_IP, pScriptServer.RoutingServer_Port))
        {
            ST<Util>.inst().Log("ConnectRoutServer SUCCESS");
            SendREQ_ROUTING_CONNECTION();
            return true;
        }

        TurnOff_WatingConnectSuccess(0);

        return false;
    }
    /// <summary>
    /// Sends the routing exit request before the base class closes the socket. SendREQ_ROUTING_EXIT
    /// returns without sending when the routing server is not connected.
    /// </summary>
    public override void DisConnectRoutServer( byte _Caller )
    {
        SendREQ_ROUTING_EXIT();
        ST<Util>.inst().Log("base.DisConnectRoutServer(); Caller : " + _Caller);
        base.DisConnectRoutServer(_Caller);
    }

    /// <summary>
    /// Tears down the game session. It resets the timestamps, adventure map load state, server
    /// address, pending callback, JoyNetMgr packet list, packet gate and deferred queue. Only after
    /// that does it send the exit request and let the base class close the connection. A call made
    /// while a success callback is pending drops that callback unrun.
    /// </summary>
    public override void DisConnectGameServer(int _Caller )
    {
        m_lastGameServerConnection = DateTime.MinValue;
        m_lastGameServerEmblemData = DateTime.MinValue;
        
        GlobalMyInfo.m_AdvMapLoad.ClearAdventureMapLoadInfo();

        ST<Util>.inst().Log(m_lastGameServerConnection + " DisConnectGameServer : " + _Caller);

        m_strCurGameServerIP = string.Empty;
        m_nCurGameServerPort = 0;
        SetCallBack_Finish_Game_Connection_Process( null, "null");
        ST<JoyNetMgr>.inst().ClearPacketList();

        m_IsGameServerConnectSuccess = false;

        //예약된 패킷 비우기 (Reset)
        clear_SendPacketQ();

        SendREQ_GAME_EXIT();

        int _SendDelay = 0;
        while(true)
        {
            _SendDelay ++;
            if (_SendDelay > 300)
                break;
        }
        base.DisConnectGameServer(_Caller);
    }

    /// <summary>
    /// Reconnects to a known channel id using the cached channel list. It returns false when there
    /// is no list, the id is unknown or the socket connect fails. On success it records the address
    /// and channel and sends REQ_GAME_CONNECTION with the given insert type, whose answer reopens
    /// the packet gate.
    /// </summary>
    public bool ReConnectGameServer( ushort _ChannelID ,REQ_GAME_CONNECTION.eInsertType _InsertType )
    {
        ST<Util>.inst().Log("ReConnectGameServer _ChannelID : " + _ChannelID + ",InsertType : " + _InsertType);
        // Cleared first, so game packets other than the connection answer are ignored until the
        // new connection is accepted.
        m_IsGameServerConnectSuccess = false;

        if (m_ChannelInfo == null)
        {
            ST<Util>.inst().Log("m_ChannelInfo == null");
            return false;
        }

        ENTRANCE_CHANNEL _Channel = m_ChannelInfo.getChannelInfoByChannelID( _ChannelID );
        if ( _Channel == null )
        {
            ST<Util>.inst().Log("CAN'T Connect !! Not exist pTargetChannelID" + _ChannelID );
            return false;
        }
        ST<Util>.inst().Log("pTargetChannel.IP : " + _Channel.IP + ",pTargetChannel.Port : " + _Channel.Port);

        if( ConnectGameServer( _Channel.IP, _Channel.Port ) )
        {
            m_strCurGameServerIP = _Channel.IP; 
            m_nCurGameServerPort = _Channel.Port;

            GlobalMyInfo.m_ChannelID = _ChannelID;
            SendREQ_GAME_CONNECTION( GlobalMyInfo.m_ChannelID, GlobalMyInfo.m_LastLoginDate, _InsertType );
            return true;
        }
        return false;
    }

    /// <summary>
    /// Handles the routing server's channel list. It keeps the list for ReConnectGameServer, then
    /// tries channels in list order and skips any with 400 or more users. The first channel whose
    /// socket connects is used: routing is dropped and REQ_GAME_CONNECTION is sent for the lobby.
    /// For example, with counts 400, 120 and 50, the first is skipped and the second is tried; if
    /// its connect fails, the third is tried.
    /// </summary>
    void Set_ANS_ENTRANCE_INFO( ref PACKET _ReceivedPacket )
    {
        ANS_ENTRANCE_INFO _Recvdpacket = new ANS_ENTRANCE_INFO( ref _ReceivedPacket );
        ST<Util>.inst().Log( "Set_ANS_ENTRANCE_INFO---------" );

        m_ChannelInfo = new ServerChannelInfo();
        m_ChannelInfo.setServerChannelInfo( ref _Recvdpacket.Channel, _Recvdpacket.ChannelCount );
        if( ST<Util>.inst().IsLoging == true )
            m_ChannelInfo.Test();

        // An empty list gets the same cleanup as a connection failure: both servers dropped, login
        // failed, next login action cleared, timeout stopped.
        if (_Recvdpacket.ChannelCount == 0)
        {
            Loading_Img.OffAll(61);

            //서버 에러
            if (fbUtil.m_IsAutoConnect == false)
                GlobalPopup.Popup(70000000);
            DisConnectRoutServer((byte)2);
            DisConnectGameServer(2);
            G5_OneLobby.inst.SetStateLoginFail();
            G5_OneLobby.inst.ClearReserveLoginNextAction(3);
            TurnOff_WatingConnectSuccess(1);

            G5_ItemShop.Release(false);
            return;
        }

        bool IsAllFull = true;
        bool IsConnection = false;
        foreach( ENTRANCE_CHANNEL _it in m_ChannelInfo.m_Channels )
        {
            if( _it.UserCount >= UserCount_Full )
                continue;

            // Reaching here means at least one channel had room, so a later failure is reported as
            // a server error rather than as all channels being full.
            IsAllFull = false;

            if( ConnectGameServer( _it.IP, _it.Port ) )
            {
                m_strCurGameServerIP = _it.IP; 
                m_nCurGameServerPort = _it.Port;

                IsConnection = true;

                DisConnectRoutServer((byte)3);

                GlobalMyInfo.m_ChannelID = _it.ID;
                SendREQ_GAME_CONNECTION( GlobalMyInfo.m_ChannelID, GlobalMyInfo.m_LastLoginDate, REQ_GAME_CONNECTION.eInsertType.INSERT_TYPE_LOBBY);
                ST<Util>.inst().Log ("SendREQ_GAME_CONNECTION end!! ---------" );
                break;
            }
        }

        // No channel accepted a connection. IsAllFull picks which popup a non-automatic connect
        // shows, and both servers are dropped either way.
        if( false == IsConnection )
        {
            Loading_Img.OffAll(62);

            if (fbUtil.m_IsAutoConnect == false)
            {
                if (IsAllFull)
                    GlobalPopup.Popup(70000003);    //내부 이용 제한
                else
                    GlobalPopup.Popup(70000000);    //서버 에러
            }
            DisConnectRoutServer((byte)4);
            DisConnectGameServer(3);
            
            G5_OneLobby.inst.SetStateLoginFail();
            G5_OneLobby.inst.ClearReserveLoginNextAction(4);
            TurnOff_WatingConnectSuccess(2);
        }
    }

    /// <summary>
    /// Handles routing packets after the base class has processed them. Routing answer code 1 leads
    /// to a request for channel page 0. Any other code shows the protocol popup and stops the
    /// timeout countdown.
    /// </summary>
    protected override void Execute_ReceivecRoutPacket( ref PACKET _ReceivedPacket )
    {
        base.Execute_ReceivecRoutPacket(ref _ReceivedPacket);
        TALTETIA_ROUTING_PROTOCOL  _rPtcl = (TALTETIA_ROUTING_PROTOCOL)_ReceivedPacket.GetPtcl();

        switch( _rPtcl )
        {
        case TALTETIA_ROUTING_PROTOCOL.PTCL_ANS_ROUTING_CONNECTION:
            ANS_ROUTING_CONNECTION _Recvdpacket = new ANS_ROUTING_CONNECTION(ref _ReceivedPacket); 
            ST<Util>.inst().Log("Ans Code :" + (ANS_ROUTING_CONNECTION.Connection)_Recvdpacket.AnsCode);
            if (_Recvdpacket.AnsCode == 1)
            {
                SendREQ_ENTRANCE_INFO(0);
            }
            else
            {
                GlobalPopup.Popup(70000169, ePopupStyle._JustClose , G5_OneLobby.inst.Different_PTCL_Must_GoAppStore );
                TurnOff_WatingConnectSuccess(3);
            }
            break;
        case TALTETIA_ROUTING_PROTOCOL.PTCL_ANS_ENTRANCE_INFO:
            Set_ANS_ENTRANCE_INFO(ref _ReceivedPacket);
            break;
        }
    }
    /// <summary>
    /// Linear search over the first btCount entries of the server's map list. It skips code 0 and
    /// returns the rank of the first entry whose code matches. MyMap.Grade.None is returned when no
    /// entry matches.
    /// </summary>
    MyMap.Grade GetServerMapGrade( uint _mapCode, ref ADVENTURE_MAP_INFO[] pMapInfo, byte btCount )
    {
        MyMap.Grade eGrade = MyMap.Grade.None;
        for( int i=0; i<btCount; i++ )
        {
            uint uiCode = pMapInfo[i]._Code;
            if( uiCode == 0 )
                continue;

            if( uiCode == _mapCode )
            {
                eGrade = (MyMap.Grade)pMapInfo[i]._Ranking;
                break;
            }
        }

        return eGrade;
    }

    /// <summary>
    /// The server removed us from a multiplayer room: multiplayer state is reset, popups are
    /// closed, the lobby returns to the multiplayer lobby and a popup is shown.
    /// </summary>
    void Set_EVENT_ROOM_OUT( ref PACKET _ReceivedPacket ) 
    {    
        GlobalMyInfo.Initiailize_MultiProperty();
        GlobalPopup.Just_ShutDown();
        G5_OneLobby.inst.SetCurScene (G5_OneLobby.E_LOBBY_TYPE.MULTI_LOBBY);
        G5_OneLobby.inst.m_IsPrevSceneIsMultiMatching = false;
        GlobalPopup.Popup( 70000241 );
    }



    /// <summary>
    /// Handles the room reentry answer. On success it starts the keep-alive thread, requests the
    /// current game info, and resumes play only if a game was in progress. On failure it follows
    /// the same abnormal-exit path as the connection handler: the queue is rebuilt with lobby
    /// requests, popups are closed and pending game commands are cleared.
    /// </summary>
    void Set_ANS_REENTRY_GAMEROOM( ref PACKET _ReceivedPacket ) 
    {    
        ANS_REENTRY_GAMEROOM _Recvdpacket = new ANS_REENTRY_GAMEROOM(ref _ReceivedPacket);
        ST<Util>.inst().Log("ANS_REENTRY_GAMEROOM AnsCode :" + (ANS_REENTRY_GAMEROOM.eAnsCode)_Recvdpacket.AnsCode );

        if(_Recvdpacket.AnsCode == 0)
        {
            KeepAliver.StartThread();
            G5_OneLobby.inst.SendREQ_GAME_INFO_Current();

            //현재 게임 중일 경우에만 실행
            if(G5_OneLobby.inst.IsPlayingGameState())
                G5_OneLobby.inst.m_GameMain.ResumeGame_ByReConnect();
        }
        else
        {
            Loading_Img.OffAll(22);
            clear_SendPacketQ();
            Reserve_Packet_After_Game_Connection_Success();
            GlobalMyInfo.Set_IsAbnormalGameExit(true,1);
            GlobalPopup.Just_ShutDown();
            G5_OneLobby.inst.m_GameMain.PushCommand_Clear();
        }
    }

    /// <summary>
    /// Loads adventure map grades stage by stage from 0 to 4, then reconciles each stage with the
    /// local data. FAIL and INDEX_ERROR send the user back to login, and LOADING_MAPINFO asks again
    /// for the same stage; both return before reconciling. SUCCESS requests the next stage, or
    /// finishes the load at stage 4, then falls through to the reconciliation below for the stage
    /// just received.
    /// </summary>
    void Set_ANS_ADVENTURE_MAP_INFO( ref ANS_ADVENTURE_MAP_INFO pReceivedPacket )
    {
        bool _IsLoging = ST<Util>.inst().IsLoging;

        switch ((ANS_ADVENTURE_MAP_INFO.eAnsCode)pReceivedPacket.AnsCode)
        {
            case ANS_ADVENTURE_MAP_INFO.eAnsCode.INDEX_ERROR:
            case ANS_ADVENTURE_MAP_INFO.eAnsCode.FAIL:
                ST<Util>.inst().Reset();
                ST<G5_NetMgr>.inst().Cancel_ReserveReConnect(6);
                G5_OneLobby.inst.CallBack_Move_Scene_Login_SetState_LoginFailed(true);
                GlobalPopup.Just_ShutDown();
                GlobalPopup.Popup(70000063);
                
                G5_OneLobby.inst.G5_OneLobbyState_SuccRecv();
                return;
            
            case ANS_ADVENTURE_MAP_INFO.eAnsCode.LOADING_MAPINFO:
                SendREQ_ADVENTURE_MAP_INFO(pReceivedPacket.StageIndex);
                return;

            case ANS_ADVENTURE_MAP_INFO.eAnsCode.SUCCESS:
                ST<Util>.inst().Log("Set_ANS_ADVENTURE_MAP_INFO " + (ANS_ADVENTURE_MAP_INFO.eAnsCode)pReceivedPacket.AnsCode);

                // Stage 4 is the last one. The load is marked finished, and either the emblem
                // chain starts or, for an adventure-only reload, the adventure screen runs
                // directly.
                if (pReceivedPacket.StageIndex >= 4)
                {
                    GlobalMyInfo.m_AdvMapLoad.eAdventureMapLoad = AdventureMapLoad.ADVENTURE_MAP_LOAD_TYPE.AMT_LOAD_END;
                    GlobalMyInfo.m_AdvMapLoad.bFirstLoading = false;
                    if (GlobalMyInfo.m_AdvMapLoad.bOnlyAdventureMapLoad == false)
                        SendEmblemAndJoypotINFO();
                    else
                        G5_OneLobby.inst.G5_run_adv();

                    G5_OneLobby.inst.G5_OneLobbyState_SuccRecv();
                    Loading_Img.Off_TargetType( LoadingData.eLoadTargetType.LTT_ADV_MAP_LOAD , 99);
                }
                else
                {
                    int _NextStage = pReceivedPacket.StageIndex + 1;
                    SendREQ_ADVENTURE_MAP_INFO(_NextStage);
                }

                break;
        }
        
        // For every local map of this stage, a server grade at least as high as the local one is
        // adopted locally. A higher local grade is collected to be pushed to the server. For
        // example, local 3 against server 1 is pushed, while local 1 against server 3 becomes 3
        // locally.
        List<MyMap>       _StageData     = GlobalMyInfo.m_StageData.GetAllMap( pReceivedPacket.StageIndex ); 
        List<MyMap>       ChangeList      = new List<MyMap>();
        for (int i = 0 ; i < _StageData.Count ; i++)
        {
            MyMap _Map = _StageData[i];

            int ServerGrade = (int)GetServerMapGrade(_Map.MapCode, ref pReceivedPacket.MapInfo, pReceivedPacket.Count);

            //클라이언트 Grade 가 이상하면서 서버Grade는 None 아닌 경우가 있었음
            if( (int)_Map.GetGrade() <= (int)ServerGrade )
            {
                MyMap.Grade eGrade = (MyMap.Grade)ServerGrade;
                _StageData[i].SetGrade( eGrade);
                continue;
            }

            MyMap _tempMapData  = new MyMap();
            _tempMapData.MapCode = _Map.MapCode;
            _tempMapData.SetGrade(_Map.GetGrade());

            ChangeList.Add(_tempMapData);
        }
        
        
        // Nothing to upload: the lobby is told the answer was handled, and no request is sent.
        if (ChangeList.Count == 0)
        {
            G5_OneLobby.inst.G5_OneLobbyState_SuccRecv();
            return;       
        }
            
        // More than 40 changed maps are only logged through SendNOTIFY_CLIENT_ERROR and are not
        // uploaded.
        if (ChangeList.Count > 40)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("Too much Map Count!! " + ChangeList.Count);
            G5_OneLobby.inst.G5_OneLobbyState_SuccRecv();
            return;
        }
        // The request carries this stage's index and one entry per collected map. Count fits a
        // byte because the list holds at most 40 entries here.
        REQ_SET_ADVENTURE_MAP_INFO _req = new REQ_SET_ADVENTURE_MAP_INFO();
        _req.Count = (byte)ChangeList.Count;
        for ( int i = 0 ; i < _req.Count ; i ++ )
        {
            _req.StageIndex = pReceivedPacket.StageIndex;
            _req.MapInfo[i]._Code       = ChangeList[i].MapCode;
            _req.MapInfo[i]._Ranking    = (enum_MapRankState)ChangeList[i].GetGrade();
        }
        if (!SendREQ_SET_ADVENTURE_MAP_INFO(_req))
        {
            G5_OneLobby.inst.G5_OneLobbyState_SuccRecv();
        }
    }

    
    /// <summary>
    /// Handles every game packet after the base class has seen it. Until the connection is
    /// accepted, every protocol except the connection answer is dropped, and the deferred queue is
    /// not advanced for those packets. Every other packet, including ones passed to JoyNetMgr, ends
    /// with Call_SendPacketQueue, which sends at most one queued request.
    /// </summary>
    protected override void Execute_ReceivedGamePacket( ref PACKET _ReceivedPacket )
    {
        base.Execute_ReceivedGamePacket(ref _ReceivedPacket);
        TALTETIA_GAME_PROTOCOL _eProtocol = (TALTETIA_GAME_PROTOCOL)_ReceivedPacket.GetPtcl();

        if (m_IsGameServerConnectSuccess == false && TALTETIA_GAME_PROTOCOL.PTCL_ANS_GAME_CONNECTION != _eProtocol )
        {
            if (ST<Util>.inst().IsLoging)
            {
                ST<Util>.inst().Log("Ignore Packet: " + _eProtocol);
                // While logging is on, the ignored packet's protocol number is passed to
                // PacketUnLock.
                if ((int)_eProtocol > 0 )
                    PacketUnLock((int)_eProtocol); 
            }
            return;
        }

        switch(_eProtocol)
        {
        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_GAMEROOM_STATE_INFO:
            ANS_GAMEROOM_STATE_INFO _RecvdPacket1 = new ANS_GAMEROOM_STATE_INFO(ref _ReceivedPacket);
            //Debug

            ST<Util>.inst().Log("ANS_GAMEROOM_STATE_INFO GameState: " + (ANS_GAMEROOM_STATE_INFO.eState)_RecvdPacket1.GameState + "\n" + 
                                " CurrentState : " + GameStateMgr.State + ",GlobalMyInfo.m_IsAbnormalGameExit :" + GlobalMyInfo.m_IsAbnormalGameExit );
            break;
   
        case TALTETIA_GAME_PROTOCOL.PTCL_EVENT_ROOM_OUT:
            Set_EVENT_ROOM_OUT(ref _ReceivedPacket); 
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_REENTRY_GAMEROOM:
            Set_ANS_REENTRY_GAMEROOM(ref _ReceivedPacket);
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_EVENT_LEAVE_USER:
            EVENT_LEAVE_USER _Recvdpacket2 = new EVENT_LEAVE_USER(ref _ReceivedPacket);

            ST<Util>.inst().Log("EVENT_LEAVE_USER UID :" + _Recvdpacket2.UID + ", MyUID :" + GlobalMyInfo.m_UID + ",CurrScene : " + G5_OneLobby.inst.mCurLobby);

            // The other user left, so we become the invite host and the enemy entry is marked for
            // removal.
            GlobalMyInfo.m_Invite.Host_Name = GlobalMyInfo.m_NickName;

            MultiEnemyList.SetEnter(false, "EVENT_LEAVE_USER " );
            MultiEnemyList.SetReserveOut(true);
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_EVENT_REENTRY_GAME_DATA:
            MultiEnemyList.SetReserveOut(false);

            G5_OneLobby.inst.SendREQ_GAME_INFO_Current ();  
            break;

        // Releases lock 20032, which SendREQ_CONTINUE_GAME_INFO sets.
        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_CONTINUE_GAME_INFO:
            PacketUnLock(20032);
            break;        

        case TALTETIA_GAME_PROTOCOL.PTCL_KEEP_ALIVE_CLIENT:
            // Keep-alive probe: the same packet type is sent straight back on the game server
            // connection.
            EVENT_KEEP_ALIVE_CLIENT _RecvdPacket21 = new EVENT_KEEP_ALIVE_CLIENT(ref _ReceivedPacket);
            _RecvdPacket21.SendData(ref m_pGameServer);
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_RANK_MY_LIST:
            PacketUnLock(20161);
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_RANK_MY_INFO:
            PacketUnLock(20163);
            break;

        // Releases the user rank list lock, then hands the raw packet to RankMgr_Friends to parse.
        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_RANK_USER_LIST:
            PacketUnLock(20165);
            RankMgr_Friends.NetworkUpdate(ref _ReceivedPacket);
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_EXIST_GIFTBOX_NEW:
            ANS_EXIST_GIFTBOX_NEW _RecvdPacket3 = new ANS_EXIST_GIFTBOX_NEW(ref _ReceivedPacket);
            ST<Util>.inst().Log("ANS_EXIST_GIFTBOX_NEW AnsCode:" + (ANS_EXIST_GIFTBOX_NEW.eAnsCode)_RecvdPacket3.AnsCode );

            // Only the two known answer codes change the gift flag. Any other code leaves it as it
            // was, while the exclamation mark is refreshed either way.
            if( _RecvdPacket3.AnsCode == (int)ANS_EXIST_GIFTBOX_NEW.eAnsCode.EXIST_GIFTBOX_NEW )
                GlobalMyInfo.m_bChangedGift = true;
            else if ( _RecvdPacket3.AnsCode == (int)ANS_EXIST_GIFTBOX_NEW.eAnsCode.NOT_EXIST_GIFTBOX_NEW )
                GlobalMyInfo.m_bChangedGift = false;

            G5_OneLobby.inst.RefreshExclmataionMark();

            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_EXIST_GAMEDB_BY_MEBER_NUMBER:
            Set_ANS_EXIST_GAMEDB_BY_MEBER_NUMBER( ref _ReceivedPacket );
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_ADVENTURE_MAP_INFO:
            ANS_ADVENTURE_MAP_INFO _Recvdpacket14 = new ANS_ADVENTURE_MAP_INFO(ref _ReceivedPacket);
            Set_ANS_ADVENTURE_MAP_INFO(ref _Recvdpacket14);
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_START_GAME:
            ANS_START_GAME _Recvdpacket15 = new ANS_START_GAME(ref _ReceivedPacket);
            ST<Util>.inst().Log("ANS_START_GAME AnsCode : " + (ANS_START_GAME.eAnsCode)_Recvdpacket15.AnsCode + "\n" +
                                "StartType :" + (ANS_START_GAME.eStartType)_Recvdpacket15.Start_Type +"\n"+
                                "RoomType : " + (ANS_START_GAME.eRoomType)_Recvdpacket15.Room_Type + "\n" +
                                "receivedUid : " + _Recvdpacket15.Uid + "\n" +
                                "MyUID : " + GlobalMyInfo.m_UID );
            
            // Our own UID means the answer is to our start request, so lock 20026 is released. For
            // the other player, START_TYPE marks them ready and any other start type marks them
            // not ready.
            bool IsMyReadyStart = _Recvdpacket15.Uid == GlobalMyInfo.m_UID ? true : false ;

            if (IsMyReadyStart)
                PacketUnLock(20026);
            else if (_Recvdpacket15.Start_Type == ((byte)ANS_START_GAME.eStartType.START_TYPE))
                MultiEnemyList.SetReady(true);
            else
                MultiEnemyList.SetReady(false);
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_INSERT_GAMEROOM:
            ANS_INSERT_GAMEROOM _Recvdpacket16 = new ANS_INSERT_GAMEROOM(ref _ReceivedPacket);
            ST<Util>.inst().Log ("ANS_INSERT_GAMEROOM.eAnsCode  : " + (ANS_INSERT_GAMEROOM.eAnsCode)_Recvdpacket16.AnsCode);
            // Lock 20014 from SendREQ_INSERT_GAMEROOM is released on every answer code.
            PacketUnLock(20014);

            // The already-in-room code counts as a reentry of the enemy only outside the random
            // and friend multiplayer lobbies.
            if( G5_OneLobby.inst.mCurLobby != G5_OneLobby.E_LOBBY_TYPE.MULTI_RANDOM && 
                G5_OneLobby.inst.mCurLobby != G5_OneLobby.E_LOBBY_TYPE.MULTI_FRIEND )
            {
                if( _Recvdpacket16.AnsCode == (int)ANS_INSERT_GAMEROOM.eAnsCode.ALREADY_INSERT_GAMEROOM )       //재입장
                    MultiEnemyList.SetEnter(true, "PTCL_ANS_INSERT_GAMEROOM");
            }
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_GAMEROOMUSER_LIST:
            ANS_GAMEROOMUSER_LIST _RecvdPacket17 = new ANS_GAMEROOMUSER_LIST(ref _ReceivedPacket);
            ST<Util>.inst().Log("ANS_GAMEROOMUSER_LIST AnsCode : " + (ANS_GAMEROOMUSER_LIST.eAnsCode)_RecvdPacket17.AnsCode +", Count " + _RecvdPacket17.UserCount );
            
            PacketUnLock(20022);
            break;

        // Releases lock 20020 from SendREQ_LEAVE_GAMEROOM, then resets the invite to us as host
        // with no guest and clears the revenge state.
        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_LEAVE_GAMEROOM:
            PacketUnLock(20020);
            ANS_LEAVE_GAMEROOM _RecvdPacket19 = new ANS_LEAVE_GAMEROOM(ref _ReceivedPacket);
            
            ST<Util>.inst().Log("ANS_LEAVE_GAMEROOM : " + (ANS_LEAVE_GAMEROOM.eAnsCode)_RecvdPacket19.AnsCode + ", UID :" + _RecvdPacket19.UID + ", MyUID :" + GlobalMyInfo.m_UID);
            GlobalMyInfo.m_Invite.Host_Name = GlobalMyInfo.m_NickName;
            GlobalMyInfo.m_Invite.Host_MemberNo = GlobalMyInfo.m_MemberNo;
            GlobalMyInfo.m_Invite.Guest_Name = string.Empty;
            GlobalMyInfo.m_Invite.Guest_MemberNo = 0;
            GlobalMyInfo.m_IsRevenge         = false;      
            GlobalMyInfo.m_CountOfRevenge    = 0;        
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_EVENT_GAME_END_LEVEL:
            EVENT_GAME_END_LEVEL _RecvdPacket25 = new EVENT_GAME_END_LEVEL(ref _ReceivedPacket);

            ST<Util>.inst().Log("EVENT_GAME_END_LEVEL  AnsCode :" + (EVENT_GAME_END_LEVEL.eAnsCode)_RecvdPacket25.AnsCode + ", MyUID:" + GlobalMyInfo.m_UID + ",UID :" + _RecvdPacket25.UserLevelInfo.Uid + ", Level :" + _RecvdPacket25.UserLevelInfo.Level + ", Type: " + _RecvdPacket25.UserLevelInfo.LevelType);

            if ((int)_RecvdPacket25.AnsCode == (int)EVENT_GAME_END_LEVEL.eAnsCode.SUCCESS)
            {
                // The event's UID is narrowed to ushort before comparing with our UID. A match
                // updates our level data, and any other UID updates the enemy's level.
                if ((ushort)_RecvdPacket25.UserLevelInfo.Uid ==  GlobalMyInfo.m_UID)
                {
                    GlobalMyInfo.nLevel = (int)_RecvdPacket25.UserLevelInfo.Level;
                    GlobalMyInfo.m_LevelType = _RecvdPacket25.UserLevelInfo.LevelType;
                    if(_RecvdPacket25.UserLevelInfo.LevelType != 0)
                        GlobalMyInfo.m_nRelativeClassRank = (int)_RecvdPacket25.UserLevelInfo.Relative_class_rank;
                }
                else
                {
                    MultiEnemyList.SetLevel((byte)_RecvdPacket25.UserLevelInfo.Level);
                }
            }

            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_STRAIGHT_WIN_INFO:
            ANS_STRAIGHT_WIN_INFO _RecvdPacket28 = new ANS_STRAIGHT_WIN_INFO(ref _ReceivedPacket);
            ST<Util>.inst().Log("ANS_STRAIGHT_WIN_INFO  AnsCode: " + (ANS_STRAIGHT_WIN_INFO.eAnsCode)_RecvdPacket28.AnsCode );
            ST<Util>.inst().Log( "Current : " + _RecvdPacket28.Current_Straight_Win + ", Max : " + _RecvdPacket28.Max_Straight_Win );

            if( _RecvdPacket28.AnsCode == 0 )
            {
                GlobalMyInfo.m_Straight_Win_Count_Current   = (int)_RecvdPacket28.Current_Straight_Win;
                GlobalMyInfo.m_Straight_Win_Count_Max       = (int)_RecvdPacket28.Max_Straight_Win;
            }
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_SET_ADVENTURE_MAP_INFO:
            ANS_SET_ADVENTURE_MAP_INFO _Recvdpacket29 = new ANS_SET_ADVENTURE_MAP_INFO(ref _ReceivedPacket);
            G5_OneLobby.inst.G5_OneLobbyState_SuccRecv();
            break;

        //Lobby-Bottom-Friend In Invite- paring packet & send
        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_INSERT_FRIEND_GAMEROOM:
            Set_ANS_INSERT_FRIEND_GAMEROOM( ref _ReceivedPacket );
            break;

        //EventInvite-recv-invite packet & send
        case TALTETIA_GAME_PROTOCOL.PTCL_EVENT_INVITE_FRIEND:
            EVENT_INVITE_FRIEND _Recvdpacket34 = new EVENT_INVITE_FRIEND(ref _ReceivedPacket);
            ST<Util>.inst().Log("EVENT_INVITE_GAMEROOM_INFO myChannelId :" + GlobalMyInfo.m_ChannelID + ", Invite ChannelID: " + _Recvdpacket34.ChannelID + ", RoomID : " + _Recvdpacket34.GameRoomID );

            if (G5_OneLobby.inst.Available_InviteState() == true)
            {
                GlobalMyInfo.m_Invite.Host_Name = _Recvdpacket34.HostName;
                GlobalMyInfo.m_Invite.Host_MemberNo = _Recvdpacket34.HostUserNumber;
                GlobalMyInfo.m_Invite.Guest_Name = _Recvdpacket34.InviteName;
                GlobalMyInfo.m_Invite.Guest_MemberNo = _Recvdpacket34.InviteUserNumber;
                GlobalMyInfo.m_Invite._Time = DateTime.Now;
                GlobalMyInfo.m_Invite.Channel_ID = (int)_Recvdpacket34.ChannelID;
                GlobalMyInfo.m_Invite.Room_ID = (int)_Recvdpacket34.GameRoomID;

                string strDesc = string.Format(StringMgr.GetDesc( 70000098 ), _Recvdpacket34.HostName );
                GlobalPopup.Popup( strDesc, ePopupStyle._YesNo, G5_OneLobby.inst.OnClosePopupInvite );
            }
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_HAVE_ITEM:
            ANS_HAVE_ITEM _Recvdpacket36 = new ANS_HAVE_ITEM(ref _ReceivedPacket);
            // On success, six item slots are written into the free equip items, each slot as a
            // code and a count.
            if (_Recvdpacket36.AnsCode == 0)
            {
                for (int i = 0; i < 6; ++i)
                {
                    int cnt = (int)_Recvdpacket36.ItemInfo[i].Count;
                    int code = (int)_Recvdpacket36.ItemInfo[i].Code;
                    GlobalMyInfo.Set_FreeEquipItem(code, cnt);
                }
            }
            else
            {
                GlobalPopup.Popup( 70000076 );
            }
            break;
        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_USE_ITEM:
            ANS_USE_ITEM _Recvdpacket37 = new ANS_USE_ITEM(ref _ReceivedPacket);
            ST<Util>.inst().Log("ANS_USE_ITEM ans Code : " + (ANS_USE_ITEM.eAnsCode)_Recvdpacket37.AnsCode );
            if (_Recvdpacket37.AnsCode == 0)
                GlobalMyInfo.Calculate_Coin_Cash_ByEquipItem();
            break;


        // Handles our account info. On failure it shows a popup and stops, though the deferred
        // queue still advances after the switch. Otherwise it reconciles region, win and loss
        // counts, experience, dungeon record, offline rewards, guide state, princess name and the
        // recommend flag. The follow-up requests it queues run one per later answer, in the order
        // they are added.
        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_MY_INFO:
            ANS_MY_INFO _Recvdpacket39 = new ANS_MY_INFO(ref _ReceivedPacket);
            ST<Util>.inst().Log("ANS_MY_INFO  ansCode : " + (ANS_MY_INFO.eAnsCode)_Recvdpacket39.AnsCode );
            
            if( _Recvdpacket39.AnsCode == (byte)ANS_MY_INFO.eAnsCode.MY_INFO_FAIL )
            {
                GlobalPopup.Popup( 70000012 );
                break;
            }

            //새로운 지역정보가 하위 지역일경우... ( eLocalInfo_City => eLocalInfo_Gu )
            if( GlobalMyInfo.m_LocalInfo != _Recvdpacket39.LocalInfo &&
                GlobalMyInfo.m_LocalInfo != 0 &&
                DataManager.GetChildRegion(GlobalMyInfo.m_LocalInfo).Count == 0 )
            {
                SendREQ_SET_LOCAL_UPDATE(GlobalMyInfo.m_LocalInfo);
            }
            else
            {
                GlobalMyInfo.m_LocalInfo = _Recvdpacket39.LocalInfo;
            }

            GlobalMyInfo.m_nWinCount    = (int)_Recvdpacket39.Win;
            GlobalMyInfo.m_nLostCount   = (int)_Recvdpacket39.Lose;
            GlobalMyInfo.mExp    = (int)_Recvdpacket39.Exp;

            add_SendPacketQ( SendREQ_LEVEL_INFO );

            // A point above Int32.MaxValue would turn into a wrong value in the int cast below, so
            // it is reported and treated as 0.
            if (_Recvdpacket39.DungeonMaxPoint > Int32.MaxValue)
            {
                GlobalPopup.Popup( 70000230 );            //최대값 이상은 오류
                _Recvdpacket39.DungeonMaxPoint = 0;
            }

            // A higher local record is queued for upload with IsOnline 0. Otherwise the server
            // record is adopted but capped at 9999. For example, local 5000 against server 3000
            // queues an upload of 5000, and local 2000 against server 12000 stores 9999.
            if (GlobalMyInfo.m_MaxMeter > (int)_Recvdpacket39.DungeonMaxPoint)
            {
                add_SendPacketQ(SendREQ_UPDATE_DUNGEON_MAX_POINT, new int[] {GlobalMyInfo.m_MaxMeter, 0});
            }
            else
            {
                if (_Recvdpacket39.DungeonMaxPoint > 9999)      // DB 최대값 체크
                    GlobalMyInfo.m_MaxMeter = 9999;             
                else
                    GlobalMyInfo.m_MaxMeter = (int)_Recvdpacket39.DungeonMaxPoint;
            }
            GlobalMyInfo.LimitCheck();

            // Offline coin and experience are queued only when positive. Their answer handlers
            // zero the stored amounts on success, so they are not sent twice.
            if(GlobalMyInfo.m_nObtained_Offline_Coin > 0 )
                add_SendPacketQ( SendREQ_ADD_JUNGLE_COIN_UPDATE, new int[] {GlobalMyInfo.m_nObtained_Offline_Coin} );

            if(GlobalMyInfo.m_nObtained_Offline_Exp > 0 )
                add_SendPacketQ( SendREQ_SET_UPDATE_LEVEL_INFO,  new int[] {GlobalMyInfo.m_nObtained_Offline_Exp} );

            add_SendPacketQ( SendREQ_HAVE_ITEM );
        
            ST<G5_GameGuideMgr>.inst().RecvdGuideInfo( _Recvdpacket39.nGuide );

            // An empty local princess name adopts the server's name. A different local name wins
            // and is sent to the server after every character that is neither a word character nor
            // a backslash is removed; for example, Ann-a 1 becomes Anna1.
            if (_Recvdpacket39.PrincessName != null)
            {
                ST<Util>.inst().Log("ANS_MY_INFO PrincessName  : [" + _Recvdpacket39.PrincessName + "] ");

                string _MyPrincessName = GlobalMyInfo.m_PrincessName;
                if (_MyPrincessName == string.Empty) 
                { 
                    GlobalMyInfo.m_PrincessName = _Recvdpacket39.PrincessName;
                }
                else if( _MyPrincessName != _Recvdpacket39.PrincessName )
                {
                    _MyPrincessName = System.Text.RegularExpressions.Regex.Replace(_MyPrincessName, @"[^\w\\]", "");
                    ST<G5_NetMgr>.inst().SendREQ_UPDATE_PRINCESSNAME(_MyPrincessName);
                }
            }



            // Only the value 1 counts as recommended; any other value clears the flag.
            if (_Recvdpacket39.IsRecomnad == 1)
                GlobalMyInfo.m_IsRecommend = true;
            else
                GlobalMyInfo.m_IsRecommend = false;
            break;
        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_GAME_CONNECTION:
            Set_ANS_GAME_CONNECTION( ref _ReceivedPacket );
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_OTHER_GAME_URL_INFO:
            ANS_OTHER_GAME_URL_INFO _Recvdpacket38 = new ANS_OTHER_GAME_URL_INFO(ref _ReceivedPacket);
            _Recvdpacket38.Process();
            break;

        // Handles one emblem page. On success each listed emblem gets its server count and is
        // marked certified, then the page number advances. Pages 0 to 3 are requested one by one.
        // The fourth success runs the emblem update check, finishes the connection process and
        // stamps the emblem time. A non-success answer neither requests the next page nor
        // finishes.
        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_EMBLEM_INFO:
            ANS_EMBLEM_INFO _Recvdpacket40 = new ANS_EMBLEM_INFO(ref _ReceivedPacket);

            ST<Util>.inst().Log("ANS_EMBLEM_INFO AnsCode" + (ANS_EMBLEM_INFO.eAnsCode)_Recvdpacket40.AnsCode + ",  CurPage ---- : " + mCurEmbPage );

            if (_Recvdpacket40.AnsCode == (byte)ANS_EMBLEM_INFO.eAnsCode.EMBLEM_SUCCESS)
            {        
                for(int i=0; i<_Recvdpacket40.EmblemInfoData.Length; i++)
                {
                    int _index = _Recvdpacket40.EmblemInfoData[i].EmblemIndex;
                    MyEmblem _emblem = GlobalMyInfo.mMyEmblems.GetEmblem(_index);
                    int _count = (int)_Recvdpacket40.EmblemInfoData[i].Value;

                    _emblem.ForceSetCount( _count );
                    _emblem.mCertified = true;
                }

                if (++mCurEmbPage < 4)
                {
                    SendREQ_EMBLEM_INFO(mCurEmbPage);
                }
                else
                {
                    GlobalMyInfo.mMyEmblems.CheckNeedUpdateEmblems();

                    Finish_Game_Connection_Process();
                    ST<G5_NetMgr>.inst().SetMilliseconds_LastGameServerEmblemData();
                }
            }
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_SET_EMBLEM_INFO:
            ANS_SET_EMBLEM_INFO _RecvdPacket41 = new ANS_SET_EMBLEM_INFO(ref _ReceivedPacket);
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_LEVEL_INFO:
            ANS_LEVEL_INFO _Recvdpacket42 = new ANS_LEVEL_INFO(ref _ReceivedPacket);

            // On success, level and level type are stored. The relative class rank is taken only
            // when LevelType is not 0, and the info panel is refreshed.
            if (_Recvdpacket42.AnsCode == (int)ANS_LEVEL_INFO.eAnsCode.SUCESS_LEVEL_INFO)
            {
                GlobalMyInfo.nLevel         = (int)_Recvdpacket42.Level;
                GlobalMyInfo.m_LevelType    = _Recvdpacket42.LevelType;
                if( _Recvdpacket42.LevelType != 0 )
                    GlobalMyInfo.m_nRelativeClassRank = (int)_Recvdpacket42.Relative_class_rank;

                G5_OneLobby.inst.mMyInfo.Refresh(); 
            }
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_JUNGLE_CASH_INFO:
            ANS_JUNGLE_CASH_INFO _Recvdpacket43 = new ANS_JUNGLE_CASH_INFO(ref _ReceivedPacket);
            if (_Recvdpacket43.AnsCode == 0)
            {
                // A cash value above Int32.MaxValue is reported and replaced by 0 before the int
                // cast, just like the coin and dungeon point checks.
                if (_Recvdpacket43.Cash > Int32.MaxValue)
                {
                    GlobalPopup.Popup(70000232 );       //최대값 이상은 오류
                    _Recvdpacket43.Cash = 0;
                }
                GlobalMyInfo.m_nCash = (int)_Recvdpacket43.Cash;
                G5_OneLobby.inst.mMyInfo.Refresh();
            }
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_JUNGLE_COIN_INFO:
            ANS_JUNGLE_COIN_INFO _Recvdpacket44 = new ANS_JUNGLE_COIN_INFO(ref _ReceivedPacket);
            ST<Util>.inst().Log("ANS_JUNGLE_COIN_INFO AnsCode : " + (ANS_JUNGLE_COIN_INFO.eAnsCode)_Recvdpacket44.AnsCode + ", " + _Recvdpacket44.Coin );
            if (_Recvdpacket44.AnsCode == 0)
            {
                if (_Recvdpacket44.Coin > Int32.MaxValue)
                {
                    GlobalPopup.Popup( 70000231 );            //최대값 이상은 오류
                    _Recvdpacket44.Coin = 0;
                }

                GlobalMyInfo.m_nCoin = (int)_Recvdpacket44.Coin;
                G5_OneLobby.inst.mMyInfo.Refresh();
            }
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_SET_LOCAL_UPDATE:
            ANS_SET_LOCAL_UPDATE _Recvdpacket45 = new ANS_SET_LOCAL_UPDATE(ref _ReceivedPacket);
            if (_Recvdpacket45.AnsCode == 0)
            {
                GlobalMyInfo.m_LocalInfo = _Recvdpacket45.LocalInfo;
            }
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_DART_INFO:
            ANS_DART_INFO _Recvdpacket46 = new ANS_DART_INFO(ref _ReceivedPacket);
            ST<Util>.inst().Log ("ANS_DART_INFO : AnsCode : " + (ANS_DART_INFO.eAnsCode)_Recvdpacket46.AnsCode + "Count" + _Recvdpacket46.DartCount);

            // Releases lock 20080 before branching, so the retry in the failure branch can pass
            // the lock check in SendREQ_DART_INFO.
            PacketUnLock(20080);
            if (_Recvdpacket46.AnsCode == 0)
            {
                // The changed-dart flag is set only when the server count is higher than the local
                // one and IsCharged is 0. The stored count, charge state and times are then
                // replaced and the date difference is recalculated.
                if (GlobalMyInfo.mDartCount < _Recvdpacket46.DartCount && _Recvdpacket46.IsCharged == 0 )
                    GlobalMyInfo.m_bChangedDart = true;
                GlobalMyInfo.mDartCount     = _Recvdpacket46.DartCount;
                GlobalMyInfo.mIsChargedDart = _Recvdpacket46.IsCharged;
                GlobalMyInfo.mServerTime    = _Recvdpacket46.tmCurrent;
                GlobalMyInfo.mDartThrowDate = _Recvdpacket46.tmLastDartDate;
                GlobalMyInfo.DartDateDiff_Calc();
            }
            else
            {
                SendREQ_DART_INFO();
            }
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_BUY_JUNGLE_COIN_CUPON_ITEM:
            ANS_BUY_JUNGLE_COIN_CUPON_ITEM _Recvdpacket47 = new ANS_BUY_JUNGLE_COIN_CUPON_ITEM(ref _ReceivedPacket);
            // Releases lock 20090, which SendREQ_BUY_JUNGLE_COIN_CUPON_ITEM sets after sending.
            PacketUnLock(20090);
            break;  

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_BUY_EXP_CUPON_ITEM:
            ANS_BUY_EXP_CUPON_ITEM _Recvdpacket48 = new ANS_BUY_EXP_CUPON_ITEM(ref _ReceivedPacket);
            PacketUnLock(20092);
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_BUY_JUNGLE_COIN_GIFTCARD_ITEM:
            ANS_BUY_JUNGLE_COIN_GIFTCARD_ITEM _Recvdpacket49 = new ANS_BUY_JUNGLE_COIN_GIFTCARD_ITEM(ref _ReceivedPacket);
            PacketUnLock(20094);
            break;  

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_BUY_JUNGLE_CASH_GIFTCARD_ITEM:
            ANS_BUY_JUNGLE_CASH_GIFTCARD_ITEM _Recvdpacket50 = new ANS_BUY_JUNGLE_CASH_GIFTCARD_ITEM(ref _ReceivedPacket);
            PacketUnLock(20096);
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_EVENT_SEND_DART_GIFT:
            EVENT_SEND_DART_GIFT _Recvdpacket51 = new EVENT_SEND_DART_GIFT(ref _ReceivedPacket);                 
            // A received gift sets the gift flag and refreshes the exclamation mark. The popup
            // naming sender and gift is shown only outside a running game.
            GlobalMyInfo.m_bChangedGift   = true;

            G5_OneLobby.inst.RefreshExclmataionMark();

            if (G5_OneLobby.inst.IsPlayingGameState() == false)
            {
                string _strGift_Desc    = StringMgr.GetName((int)_Recvdpacket51.GiftCode);
                string _strDesc         =  string.Format(StringMgr.GetDesc(70000166),_Recvdpacket51.GiftNickName, _strGift_Desc );
                GlobalPopup.Popup(_strDesc);
            }

            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_EVENT_SEND_GIFT:
            EVENT_SEND_DART_GIFT _Recvdpacket52 = new EVENT_SEND_DART_GIFT(ref _ReceivedPacket);           
            GlobalMyInfo.m_bChangedGift   = true;

            G5_OneLobby.inst.RefreshExclmataionMark();

            if (G5_OneLobby.inst.IsPlayingGameState() == false)
            {
                string _strGift_Desc    = StringMgr.GetName((int)_Recvdpacket52.GiftCode);
                string _strDesc         =  string.Format(StringMgr.GetDesc(70000166), _Recvdpacket52.GiftNickName, _strGift_Desc );
                GlobalPopup.Popup(_strDesc);
            }
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_GIFT_INFO:
            ANS_GIFT_INFO _Recvdpacket55 = new ANS_GIFT_INFO(ref _ReceivedPacket); 
            ST<Util>.inst().Log((ANS_GIFT_INFO.eAnsCode)_Recvdpacket55.AnsCode + ", Count:" + _Recvdpacket55.Count);

            // Gifts are appended to GlobalMyInfo.mGiftList. SendREQ_GIFT_INFO empties that list
            // before each request, so the list holds the pages answered since then.
            if (_Recvdpacket55.AnsCode == 0)
            {

                for (int i = 0; i < _Recvdpacket55.Count; ++i)
                {
                    Gift _newGift  = new Gift();
                    _newGift.mId   = (int)_Recvdpacket55.GiftInfo[i].Gift_Uid;
                    _newGift.mCode = (int)_Recvdpacket55.GiftInfo[i].Code;
                    _newGift.mFrom = _Recvdpacket55.GiftInfo[i].SendNickName;
                    _newGift.mIsNew = _Recvdpacket55.GiftInfo[i].Is_New;

                    GlobalMyInfo.mGiftList.Add(_newGift);
                }
            }
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_GIVE_GUIDE_ITEM:
            ANS_GIVE_GUIDE_ITEM _Recvdpacket60 = new ANS_GIVE_GUIDE_ITEM(ref _ReceivedPacket);

            // On success, the guide reward item is added as a free equip item.
            if (_Recvdpacket60.AnsType == (int)ANS_GIVE_GUIDE_ITEM.enumAnsType.GIVE_GUIDE_ITEM_SUCC)
            {
                GlobalMyInfo.Set_FreeEquipItem(_Recvdpacket60.nItemID, _Recvdpacket60.nItemCount); 
            }
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_ADD_JUNGLE_COIN_UPDATE:
            ANS_ADD_JUNGLE_COIN_UPDATE _Recvdpacket61 = new ANS_ADD_JUNGLE_COIN_UPDATE(ref _ReceivedPacket);

            // On success the server total replaces the local coin count, and the offline coin that
            // was sent is zeroed and saved so ANS_MY_INFO does not queue it again. Lock 20046 is
            // released on every answer code.
            if (_Recvdpacket61.AnsCode == (int)ANS_ADD_JUNGLE_COIN_UPDATE.eAnsCode.SUCESS_ADD_JUNGLE_COIN)
            {
                GlobalMyInfo.m_nCoin                    = (int)_Recvdpacket61.TotalJungleCoin;
                GlobalMyInfo.m_nObtained_Offline_Coin   = 0;
                GlobalMyInfo.Save("ANS_ADD_JUNGLE_COIN_UPDATE");
            }
            else if( _Recvdpacket61.AnsCode == (int)ANS_ADD_JUNGLE_COIN_UPDATE.eAnsCode.OOOOPS )
                GlobalPopup.Popup(70000196);

            PacketUnLock(20046);
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_ADD_JUNGLE_CASH_UPDATE:
            ANS_ADD_JUNGLE_CASH_UPDATE _Recvdpacket62 = new ANS_ADD_JUNGLE_CASH_UPDATE(ref _ReceivedPacket);

            // Both listed codes accept the server's cash total and zero the offline cash.
            // ENOUGH_GIFT_LIMITED only shows a popup, and lock 20044 is released in all cases.
            if (_Recvdpacket62.AnsCode == (int)ANS_ADD_JUNGLE_CASH_UPDATE.eAnsCode.SUCESS_ADD_JUNGLE_CASH ||
                _Recvdpacket62.AnsCode == (int)ANS_ADD_JUNGLE_CASH_UPDATE.eAnsCode.ENOUGH_CHARGE_GIFT_LIMITED)
            {
                GlobalMyInfo.m_nCash                    = (int)_Recvdpacket62.TotalJungleCash;
                GlobalMyInfo.m_nObtained_Offline_Cash   = 0;
                GlobalMyInfo.Save("ANS_ADD_JUNGLE_CASH_UPDATE");
            }
            else if( _Recvdpacket62.AnsCode == (int)ANS_ADD_JUNGLE_CASH_UPDATE.eAnsCode.ENOUGH_GIFT_LIMITED )
                GlobalPopup.Popup(70000197);

            PacketUnLock(20044);
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_SET_UPDATE_LEVEL_INFO:
            ANS_SET_UPDATE_LEVEL_INFO _Recvdpacket63 = new ANS_SET_UPDATE_LEVEL_INFO(ref _ReceivedPacket);
            // Releases lock 20052 from SendREQ_SET_UPDATE_LEVEL_INFO before the answer is
            // evaluated.
            PacketUnLock(20052);
            if (_Recvdpacket63.AnsCode == (int)ANS_SET_UPDATE_LEVEL_INFO.eAnsCode.SUCESS_LEVEL_UPDATE)
            {
                // The level-up flag is raised only when LevelType is not 0 and the new level is
                // higher than the stored one. The stored offline experience is zeroed and saved
                // afterwards.
                if (_Recvdpacket63.LevelType != 0 && GlobalMyInfo.nLevel < _Recvdpacket63.Level)
                    GlobalMyInfo.m_bIsLeveUp = true;

                GlobalMyInfo.nLevel          = (int)_Recvdpacket63.Level;
                GlobalMyInfo.mExp     = (int)_Recvdpacket63.TotalExp;
                GlobalMyInfo.m_LevelType     = _Recvdpacket63.LevelType;
                if(_Recvdpacket63.LevelType != 0 )
                    GlobalMyInfo.m_nRelativeClassRank = (int)_Recvdpacket63.Relative_class_rank;

                GlobalMyInfo.m_nObtained_Offline_Exp = 0;
                GlobalMyInfo.Save("ANS_SET_UPDATE_LEVEL_INFO");
                G5_OneLobby.inst.mMyInfo.Refresh();
            }
            else if( _Recvdpacket63.AnsCode == (int)ANS_SET_UPDATE_LEVEL_INFO.eAnsCode.YOU_HACK_USER )
                GlobalPopup.Popup(70000176);
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_EVENT_GM_DUPLICATION_OUT:
            // Same exit path as a blocked user: reset, cancel any reserved reconnect, return to
            // the login scene, close popups, show a popup.
            ST<Util>.inst().Reset();
            ST<G5_NetMgr>.inst().Cancel_ReserveReConnect(7);
            G5_OneLobby.inst.CallBack_Move_Scene_Login_SetState_LoginFailed(true);
            GlobalPopup.Just_ShutDown();
            GlobalPopup.Popup(70000168);                
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_UPDATE_DUNGEON_MAX_POINT:
            ANS_UPDATE_DUNGEON_MAX_POINT _Recvdpacket76 = new ANS_UPDATE_DUNGEON_MAX_POINT(ref _ReceivedPacket);
            switch ((ANS_UPDATE_DUNGEON_MAX_POINT.eAnsCode)_Recvdpacket76.AnsCode)
            {
                // On success the record becomes G5_BlockMgr.GetClearMeter() rather than a value
                // from the packet.
                case ANS_UPDATE_DUNGEON_MAX_POINT.eAnsCode.UPDATE_DUNGEON_MAX_POINT_SUCCESS:
                    GlobalMyInfo.m_MaxMeter = G5_BlockMgr.GetClearMeter();
                    break;
                case ANS_UPDATE_DUNGEON_MAX_POINT.eAnsCode.UPDATE_DUNGEON_MAX_POINT_FAIL:
                    GlobalPopup.PopupNetwork( 70000121 , "PTCL_ANS_UPDATE_DUNGEON_MAX_POINT"); 
                    break;
            }

            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_GM_CHEAT_COMMAND:
            ANS_GM_CHEAT_COMMAND _Recvdpacket82 = new ANS_GM_CHEAT_COMMAND(ref _ReceivedPacket );
            //치트결과물 적용.
            switch((ANS_GM_CHEAT_COMMAND.CheatType)_Recvdpacket82.btCheatType)
            {
            case ANS_GM_CHEAT_COMMAND.CheatType.GM_CHEAT_CASH:
                GlobalMyInfo.m_nCash += _Recvdpacket82.data_1; 
                break;
            case ANS_GM_CHEAT_COMMAND.CheatType.GM_CHEAT_COIN:
                GlobalMyInfo.m_nCoin += _Recvdpacket82.data_1; 
                break;
            case ANS_GM_CHEAT_COMMAND.CheatType.GM_CHEAT_EXP:
                GlobalMyInfo.mExp   += _Recvdpacket82.data_1;
                // Each pass levels up once when experience reaches the next level's requirement,
                // adding one cash per level gained. The pass count caps the level at 68; for
                // example, level 10 with enough experience for level 12 ends at 12 with two cash
                // added.
                for( int n=GlobalMyInfo.nLevel; n<68; n++ )
                {
                    int uExp = DataManager.GetExp_ByLevel(GlobalMyInfo.nLevel+1);
                    if( GlobalMyInfo.mExp >= uExp )
                    {
                        GlobalMyInfo.nLevel++;
                        GlobalMyInfo.m_nCash++;
                    }
                }
                break;
            }

            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_UPDATE_RECOMMAND:
            ANS_UPDATE_RECOMMAND _Recvdpacket83 = new ANS_UPDATE_RECOMMAND(ref _ReceivedPacket );

            // Coin is only raised from this answer, never lowered: a smaller server total leaves
            // the local count unchanged.
            if (_Recvdpacket83.AnsType == 0)
            {
                if (GlobalMyInfo.m_nCoin < _Recvdpacket83.TotalCoin)
                {
                    GlobalMyInfo.m_nCoin = (int)_Recvdpacket83.TotalCoin;
                    G5_OneLobby.inst.mMyInfo.Refresh();
                }
            }
            break;

        case TALTETIA_GAME_PROTOCOL.PTCL_ANS_LAST_LOGIN_DATE:
            ANS_LAST_LOGIN_DATE _Recvdpacket84 = new ANS_LAST_LOGIN_DATE(ref _ReceivedPacket );

            if (_Recvdpacket84.AnsType == 0)
            {
                // Integer division by 1,000,000 keeps only the leading digits; for example,
                // 123456789012 becomes 123456, which is stored as the last play time.
                long cur = _Recvdpacket84.Last_Login_Date / 1000000;
                GlobalMyInfo.m_LastPlayTime = (int)cur;
            }
            break;

        default:
            // Protocols not handled here are passed on to JoyNetMgr.
            ST<JoyNetMgr>.inst().OnReceivePacket(ref _ReceivedPacket);
            break;
        }

        //예약된 Recv처리
        Call_SendPacketQueue();
    }

    #region Send
    /// <summary>
    /// Routing requests return silently when the routing server is not connected, so teardown code
    /// can call them at any time.
    /// </summary>
    public void SendREQ_ROUTING_EXIT()
    {
        if (IsConnectRoutServer() == false)
            return;

        REQ_ROUTING_EXIT sendPacket = new REQ_ROUTING_EXIT();
        sendPacket.SendData( ref m_pRoutServer );
    }

    public void SendREQ_ROUTING_CONNECTION()
    {
        // 다시 Routing에자신을 표시.
        if (IsConnectRoutServer() == false)
            return;


        REQ_ROUTING_CONNECTION sendPacket = new REQ_ROUTING_CONNECTION();
        sendPacket.SendData( ref m_pRoutServer );
    }   

    public void SendREQ_ENTRANCE_INFO( byte _Page )
    {
        if (IsConnectRoutServer() == false)
            return;

        REQ_ENTRANCE_INFO sendPacket = new REQ_ENTRANCE_INFO();

        // Selects which page of the channel list the routing server should return. The login flow
        // always asks for page 0.
        sendPacket.ChannelPage = _Page;
        sendPacket.SendData( ref m_pRoutServer );
    }

    public void SendREQ_GAME_EXIT()
    {
        REQ_GAME_EXIT sendPacket = new REQ_GAME_EXIT();
        sendPacket.SendData( ref m_pGameServer );
    }


    /// <summary>
    /// Builds and sends the connection request. The country code is looked up from the system
    /// language and stays 0 when no nation matches. Outside the editor the member number comes from
    /// the platform profile. A member number of 0 shows a network popup and sends nothing, so the
    /// attempt then ends only through the timeout in Process.
    /// </summary>
    private void SendREQ_GAME_CONNECTION( ushort _ChannelID, long _LastLoginDate, REQ_GAME_CONNECTION.eInsertType _InsertType)
    {
        REQ_GAME_CONNECTION sendPacket = new REQ_GAME_CONNECTION();

        // The nickname is copied into the packet before the editor branch below rewrites
        // GlobalMyInfo.m_NickName.
        sendPacket.NickName = GlobalMyInfo.m_NickName;

        sendPacket.CountryCode = 0;
        NationData _NationData = DataManager.Get_NationData_byPhoneStr( Application.systemLanguage.ToString() );
        if (_NationData != null)
        {
            sendPacket.CountryCode  = _NationData.Id;
        }

        if (GlobalMyInfo.TryLogin_OnUnityEditor)
        {
            GlobalMyInfo.m_NickName = "PC_" + GlobalMyInfo.m_MemberNo;
        }
        else
        {
            GlobalMyInfo.m_MemberNo = fbUtil.m_MyInfo.id;
        }
            
        sendPacket.MemberNo     = GlobalMyInfo.m_MemberNo;
        sendPacket.ChannelID    = _ChannelID;
        sendPacket.LastLoginDate= _LastLoginDate;
        sendPacket.InsertType   = (byte)_InsertType;
        

        if( sendPacket.MemberNo == 0 )
        {
            ST<Util>.inst().Log(" sendPacket.MemberNo == 0 can't Connect!! ");
            GlobalPopup.PopupNetwork( 70000000, " sendPacket.MemberNo == 0 can't Connect!! " );
            return;
        }

        sendPacket.SendData( ref m_pGameServer );

        ST<Util>.inst().Log("SendREQ_GAME_CONNECTION _ChannelID :" + sendPacket.ChannelID + 
                            ",Nick : " + sendPacket.NickName + 
                            "\nMemberNo :" + sendPacket.MemberNo + 
                            ", LastLogin :" + sendPacket.LastLoginDate +
                            ",InsertType : " + _InsertType+
                            ", GlobalMyInfo.Login_Without_Hsp :" + GlobalMyInfo.TryLogin_OnUnityEditor
                            );
    }

    #region DoInBattleAWay
    /// <summary>
    /// Uses the packet lock pattern: a pending lock 20022 makes the call a no-op, otherwise the
    /// lock is set and the request sent. The PTCL_ANS_GAMEROOMUSER_LIST handler releases it, which
    /// allows the next call.
    /// </summary>
    public void SendREQ_GAMEROOMUSER_LIST()
    {
        if( IsPacketLock(20022) )
            return;

        PacketLock(20022);
        REQ_GAMEROOMUSER_LIST sendPacket = new REQ_GAMEROOMUSER_LIST();
        sendPacket.SendData( ref m_pGameServer );
    }

    public void SendREQ_INSERT_GAMEROOM( uint _Map_Difficulty )
    {
        if( IsPacketLock(20014) )
            return;

        PacketLock(20014);
        REQ_INSERT_GAMEROOM sendPacket = new REQ_INSERT_GAMEROOM();

        sendPacket.Map_Difficulty = _Map_Difficulty;
        sendPacket.SendData( ref m_pGameServer );
    }

    /// <summary>
    /// Returns false without sending while lock 20020 is pending, so callers can tell whether a
    /// leave request actually went out.
    /// </summary>
    public bool SendREQ_LEAVE_GAMEROOM()
    {
        if( IsPacketLock(20020) )
            return false;

        PacketLock(20020);
        REQ_LEAVE_GAMEROOM sendPacket = new REQ_LEAVE_GAMEROOM();
        sendPacket.SendData( ref m_pGameServer );
        return true;
    }
    public void SendREQ_START_GAME( uint _MapCode, REQ_START_GAME.eStartType _StartType)
    {
        if( IsPacketLock(20026) )
            return;

        PacketLock(20026);
        
        REQ_START_GAME sendPacket = new REQ_START_GAME();

        sendPacket.MapCode      = _MapCode;
        sendPacket.Start_Type   = (byte)_StartType;
        sendPacket.SendData( ref m_pGameServer );
    }
    #endregion

    /// <summary>
    /// Copies an 8 by 10 block of the map, with the first index up to 8 and the second up to 10, so
    /// the caller's array must be at least that large.
    /// </summary>
    public void SendREQ_GAME_INFO(ref byte[,] _mapData, byte _MaxCombo, byte _HintUseCount, byte _MixBlockUseCount)
    {
        REQ_GAME_INFO _SendPacket = new REQ_GAME_INFO();

        for(int j=0; j<8; j++)
        for(int i=0; i<10; i++)
        {
            _SendPacket.MapData[j, i] = _mapData[j, i];
        }
        _SendPacket.MaxCombo            = _MaxCombo             ;
        _SendPacket.MixBlockUseCount    = _MixBlockUseCount     ;
        _SendPacket.HintUseCount        = _HintUseCount         ;
        _SendPacket.SendData(ref m_pGameServer );
    }
    public void SendREQ_MY_INFO()
    {
        REQ_MY_INFO sendPacket = new REQ_MY_INFO();
        sendPacket.SendData( ref m_pGameServer );

    }
    #region 싱글 막클리어

    
    /// <summary>
    /// Sends one map of the given stage with an S ranking.
    /// </summary>
    public void SendREQ_SET_ADVENTURE_MAP_INFO_TEST(int _Stage, int _MapCode)
    {
        #region REQ
        REQ_SET_ADVENTURE_MAP_INFO _req = new REQ_SET_ADVENTURE_MAP_INFO();
        _req.StageIndex = (byte)_Stage;
        _req.Count = 1;

        _req.MapInfo[0]._Code = (uint)_MapCode;
        _req.MapInfo[0]._Ranking = enum_MapRankState.S_RANKING;
        #endregion

        SendREQ_SET_ADVENTURE_MAP_INFO(_req);
    }

    public bool SendREQ_SET_ADVENTURE_MAP_INFO(REQ_SET_ADVENTURE_MAP_INFO pPacket)
    {
        pPacket.SendData(ref m_pGameServer );

        return true;
    }


    public void SendREQ_LOADING_END(int GameTime, int MaxBlockCount)
    {
        /*
        * Desc : 로딩 완료 정보를 보낸다.
        */
        REQ_LOADING_END _SendPacket   = new REQ_LOADING_END();
        _SendPacket.GameTime         = (uint)GameTime;
        _SendPacket.MaxBlockCount    = (uint)MaxBlockCount;
        _SendPacket.SendData(ref m_pGameServer );
    }
    #endregion

    public void SendREQ_SET_EMBLEM_INFO(REQ_SET_EMBLEM_INFO pPacket)
    {
        pPacket.SendData(ref m_pGameServer );
    }

    public void SendREQ_LEVEL_INFO()
    {
        REQ_LEVEL_INFO _SendPacket = new REQ_LEVEL_INFO();
        _SendPacket.SendData(ref m_pGameServer);
    }

    public void SendREQ_SET_LOCAL_UPDATE(int _eLocalInfo)
    {
        REQ_SET_LOCAL_UPDATE _SendPacket        = new REQ_SET_LOCAL_UPDATE();
        _SendPacket.LocalInfo = _eLocalInfo;
        _SendPacket.SendData(ref m_pGameServer);
    }

    public void SendREQ_ADVENTURE_MAP_INFO(int nStage)
    {
        REQ_ADVENTURE_MAP_INFO _SendPacket   = new REQ_ADVENTURE_MAP_INFO();    
        _SendPacket.StageIndex         = (byte)nStage;
        _SendPacket.SendData(ref m_pGameServer );
    }

    /// <summary>
    /// Pages 4 and above are only logged and not sent, matching the four pages the emblem handler
    /// walks through.
    /// </summary>
    public void SendREQ_EMBLEM_INFO(int nPage)
    {
        
        if(nPage >= 4)
        {

            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("SendREQ_EMBLEM_INFO " + nPage);
            return;
        }
        REQ_EMBLEM_INFO _SendPacket   = new REQ_EMBLEM_INFO();    
        _SendPacket.Page         = (byte)nPage;
        _SendPacket.SendData(ref m_pGameServer );

    }

    /// <summary>
    /// Restarts the emblem chain at page 0 and starts the JoyNetMgr login alongside it. The fourth
    /// emblem answer then finishes the connection process.
    /// </summary>
    public void SendEmblemAndJoypotINFO()
    {

        mCurEmbPage = 0;
        SendREQ_EMBLEM_INFO(mCurEmbPage);
        ST<JoyNetMgr>.inst().StartLogin();
    }
    public void SendREQ_GM_CHEAT_COMMAND(REQ_GM_CHEAT_COMMAND.CheatType type, int data1, int data2, int data3 )
    {
        REQ_GM_CHEAT_COMMAND _SendPacket = new REQ_GM_CHEAT_COMMAND();
        _SendPacket.btCheatType = (byte)type;
        _SendPacket.data_1 = data1;
        _SendPacket.data_2 = data2;
        _SendPacket.data_3 = data3;
        _SendPacket.SendData(ref m_pGameServer );
    }

    /// <summary>
    /// Collects up to three non-zero wish list item ids into consecutive slots. For example, ids 0,
    /// 7 and 9 give Count 2 with 7 and 9 in slots 0 and 1. Nothing is sent when all three are 0.
    /// </summary>
    public void SendREQ_USE_ITEM()
    {
        REQ_USE_ITEM _SendPacket    = new REQ_USE_ITEM();
        _SendPacket.Count = 0;

        for (int i = 0; i < 3; ++i)
        {
            int nItemUID = G5_ItemShop.m_WishList.Get(i);
            if(nItemUID != 0)
            {
                _SendPacket.HaveItem[_SendPacket.Count] = (uint)nItemUID;
                _SendPacket.Count += 1;
            }
        }

        if(_SendPacket.Count == 0)
            return;

        _SendPacket.SendData(ref m_pGameServer );
    }

    public void SendREQ_HAVE_ITEM()
    {
        REQ_HAVE_ITEM _SendPacket    = new REQ_HAVE_ITEM();    
        _SendPacket.SendData(ref m_pGameServer );
    }




    public void SendREQ_DART_INFO()
    {
        if( IsPacketLock(20080) )
            return;

        PacketLock(20080);

        REQ_DART_INFO _SendPacket    = new REQ_DART_INFO();    
        _SendPacket.SendData(ref m_pGameServer );
    }

    public void SendREQ_JUNGLE_COIN_INFO()
    {
        REQ_JUNGLE_COIN_INFO _SendPacket    = new REQ_JUNGLE_COIN_INFO();        
        _SendPacket.SendData(ref m_pGameServer );
    }

    public void SendREQ_JUNGLE_CASH_INFO()
    {
        REQ_JUNGLE_CASH_INFO _SendPacket    = new REQ_JUNGLE_CASH_INFO();        
        _SendPacket.SendData(ref m_pGameServer );
    }
       
    public void SendREQ_DART_THROW_INFO()
    {
        if( IsPacketLock(20082) )
            return;

        PacketLock(20082);

        REQ_DART_THROW_INFO _SendPacket    = new REQ_DART_THROW_INFO();    
        _SendPacket.SendData(ref m_pGameServer );
    }

    public void SendREQ_BUY_DART(byte _DartBuyCount)
    {
        if( IsPacketLock(20084) )
            return;

        PacketLock(20084);

        REQ_BUY_DART _SendPacket    = new REQ_BUY_DART();    
        _SendPacket.DartBuyCount    = _DartBuyCount;
        _SendPacket.SendData(ref m_pGameServer );
    }

    /// <summary>
    /// Unlike the other locked requests, this one sets lock 20090 after sending. The matching
    /// answer releases it.
    /// </summary>
    public void SendREQ_BUY_JUNGLE_COIN_CUPON_ITEM( uint _JungleCoinCuponCode )
    {
        if( IsPacketLock(20090) )
            return;

        REQ_BUY_JUNGLE_COIN_CUPON_ITEM _SendPacket    = new REQ_BUY_JUNGLE_COIN_CUPON_ITEM();        
        _SendPacket.SendData(ref m_pGameServer );
        PacketLock(20090);
    }


    public void SendREQ_BUY_EXP_CUPON_ITEM( uint _ExpCuponCode )
    {
        if( IsPacketLock(20092) )
            return;

        REQ_BUY_EXP_CUPON_ITEM _SendPacket    = new REQ_BUY_EXP_CUPON_ITEM();        
        _SendPacket.SendData(ref m_pGameServer );
        PacketLock(20092);
    }

    public void SendREQ_BUY_JUNGLE_COIN_GIFTCARD_ITEM( uint _Code )
    {
        if( IsPacketLock(20094) )
            return;

        REQ_BUY_JUNGLE_COIN_GIFTCARD_ITEM _SendPacket    = new REQ_BUY_JUNGLE_COIN_GIFTCARD_ITEM();        
        _SendPacket.JungleCashCode                       = _Code;
        _SendPacket.SendData(ref m_pGameServer );
        PacketLock(20094);
    }

    public void SendREQ_BUY_JUNGLE_CASH_GIFTCARD_ITEM( uint _Code )
    {
        if( IsPacketLock(20096) )
            return;

        REQ_BUY_JUNGLE_CASH_GIFTCARD_ITEM _SendPacket    = new REQ_BUY_JUNGLE_CASH_GIFTCARD_ITEM();        
        _SendPacket.JungleCashCode                       = _Code;
        _SendPacket.SendData(ref m_pGameServer );
        PacketLock(20096);
    }

    public void SendREQ_MAKE_FRIEND_ROOM( uint _Map_Difficulty )
    {
        REQ_MAKE_FRIEND_ROOM sendPacket = new REQ_MAKE_FRIEND_ROOM();
        sendPacket.Map_Difficulty = _Map_Difficulty;
        sendPacket.SendData( ref m_pGameServer );
    }

    /// <summary>
    /// Sends the join request only while KeepAliveEventor.IsOn. Otherwise it shows the same popup
    /// the answer handler uses on failure.
    /// </summary>
    public void SendREQ_INSERT_FRIEND_GAMEROOM( int _RomeID )
    {
        if( !KeepAliveEventor.IsOn ) 
        {
            GlobalPopup.Popup( 70000128 );
            return;
        }

        REQ_INSERT_FRIEND_GAMEROOM sendPacket = new REQ_INSERT_FRIEND_GAMEROOM();

        sendPacket.RomeID = (uint)_RomeID;

        ST<Util>.inst().Log("REQ_INSERT_FRIEND_GAMEROOM _RoomID : " + _RomeID );
        sendPacket.SendData( ref m_pGameServer );
    }

    /// <summary>
    /// Only writes the error to the log; no packet is sent.
    /// </summary>
    public void SendNOTIFY_CLIENT_ERROR( string strError )
    {
        ST<Util>.inst().Log("== NOTIFY_CLIENT_ERROR Error !! == : " + strError );
    }

    public void SendEVENT_INVITE_FRIEND(string _HostName, long _HostMemberNo, string _InviteName, long _InviteMemberNo)
    {
        EVENT_INVITE_FRIEND _SendPacket = new EVENT_INVITE_FRIEND();
        _SendPacket.HostName = _HostName;
        _SendPacket.HostUserNumber = _HostMemberNo;
        _SendPacket.InviteName = _InviteName;        
        _SendPacket.InviteUserNumber = _InviteMemberNo;
        _SendPacket.SendData(ref m_pGameServer );
    }

    /// <summary>
    /// A negative page is clamped to 0. The gift list is cleared even when lock 20106 blocks the
    /// request.
    /// </summary>
    public void SendREQ_GIFT_INFO( int _Page )
    {
        if(_Page < 0)
            _Page = 0;

        GlobalMyInfo.mGiftList.Clear();
         
        if( !IsPacketLock(20106) )
        {
            PacketLock(20106);
            REQ_GIFT_INFO _SendPacket   = new REQ_GIFT_INFO(); 
            _SendPacket.Page            = (uint)_Page;
            _SendPacket.SendData(ref m_pGameServer );
        }
    }

    public void SendEVENT_SEND_DART_GIFT( EVENT_SEND_DART_GIFT p  )
    {
        p.SendData(ref ST<G5_NetMgr>.inst().m_pGameServer );
    }

    public void SendEVENT_SEND_GIFT( EVENT_SEND_GIFT p  )
    {
        p.SendData(ref ST<G5_NetMgr>.inst().m_pGameServer );
    }

    /// <summary>
    /// Experience of 0 or less is ignored. Lock 20052 keeps a second update from going out before
    /// the answer arrives.
    /// </summary>
    public void SendREQ_SET_UPDATE_LEVEL_INFO( int uExp ) 
    {   
        if( uExp <= 0 )
            return;

        if( IsPacketLock(20052) )
            return;

        REQ_SET_UPDATE_LEVEL_INFO _SendPacket   = new REQ_SET_UPDATE_LEVEL_INFO();
        _SendPacket.AddExp                      = (uint)uExp;
        _SendPacket.SendData(ref m_pGameServer );
        PacketLock(20052);
    }

    /// <summary>
    /// Coin of 0 or less is ignored. Lock 20046 is released by the PTCL_ANS_ADD_JUNGLE_COIN_UPDATE
    /// handler.
    /// </summary>
    public void SendREQ_ADD_JUNGLE_COIN_UPDATE( int _Coin )
    {
        if( _Coin <= 0 )
            return;

        if( IsPacketLock(20046) )
            return;

        REQ_ADD_JUNGLE_COIN_UPDATE _SendPacket  = new REQ_ADD_JUNGLE_COIN_UPDATE();
        _SendPacket.AddJungleCoin               = (uint)_Coin;
        _SendPacket.SendData(ref m_pGameServer );
        PacketLock(20046);
    }

    /// <summary>
    /// Same shape as the coin update but without a packet lock, so repeated calls each send a
    /// request.
    /// </summary>
    public void SendREQ_ADD_JUNGLE_CASH_UPDATE( int _Cash )
    {
        if( _Cash <= 0 )
            return;

        REQ_ADD_JUNGLE_CASH_UPDATE _SendPacket  = new REQ_ADD_JUNGLE_CASH_UPDATE();

        _SendPacket.AddJungleCash               = (uint)_Cash;
        _SendPacket.SendData(ref m_pGameServer );
    }

    public void SendREQ_USE_GIFT( REQ_USE_GIFT p )
    {
        if( IsPacketLock(20108) )
            return;

        PacketLock(20108);
        p.SendData(ref m_pGameServer );
    }

    public void SendREQ_DEL_GIFT( REQ_DEL_GIFT p )
    {
        if( IsPacketLock(20110) )
            return;

        PacketLock(20110);
        p.SendData(ref m_pGameServer );
    }   

    public void SendREQ_RANK_MY_INFO( byte _eRankType )
    {
        ST<Util>.inst().Log("REQ_RANK_MY_INFO Type: " + _eRankType );
        REQ_RANK_MY_INFO sendPacket = new REQ_RANK_MY_INFO();
        sendPacket.RankType = _eRankType;
        sendPacket.SendData( ref m_pGameServer );
    }

    public void SendREQ_RANK_MY_LIST( byte eAreaType, byte _eRankType )
    {
        ST<Util>.inst().Log("REQ_RANK_MY_LIST Type:" + (enumAddressDepth)_eRankType + " ,  eAreaType " + eAreaType );

        REQ_RANK_MY_LIST sendPacket = new REQ_RANK_MY_LIST();

        sendPacket.eAreaType    = eAreaType;
        sendPacket.eRankType    = _eRankType;
        sendPacket.SendData( ref m_pGameServer );
    }

    public void SendREQ_RANK_USER_LIST( long[] list )
    {
        REQ_RANK_USER_LIST sendPacket = new REQ_RANK_USER_LIST();
        sendPacket.list = list;
        sendPacket.SendData( ref m_pGameServer );
    }

    /// <summary>
    /// Lock 20032 is released when PTCL_ANS_CONTINUE_GAME_INFO arrives.
    /// </summary>
    public void SendREQ_CONTINUE_GAME_INFO( int _UseCash )
    {
        if( IsPacketLock(20032) )
            return;

        REQ_CONTINUE_GAME_INFO _SendPacket = new REQ_CONTINUE_GAME_INFO();
        _SendPacket.UseCash                = (uint)_UseCash;
        _SendPacket.SendData(ref m_pGameServer );
        PacketLock(20032);
    }
    /// <summary>
    /// Clamps the record to 9999, the same cap the ANS_MY_INFO handler uses. UpdateType is 1 only
    /// when IsOnline is exactly 1.
    /// </summary>
    public void SendREQ_UPDATE_DUNGEON_MAX_POINT( int _DungeonMaxPoint, int IsOnline)
    {
        if (_DungeonMaxPoint > 9999) 
            _DungeonMaxPoint = 9999;

        REQ_UPDATE_DUNGEON_MAX_POINT _SendPacket = new REQ_UPDATE_DUNGEON_MAX_POINT();
        if (IsOnline == 1)
            _SendPacket.UpdateType = 1;
        else
            _SendPacket.UpdateType = 0;  
        _SendPacket.DungeonMaxPoint = (uint)_DungeonMaxPoint;
        _SendPacket.SendData(ref m_pGameServer );
    }

    public void SendNOTIFY_GUIDE_VIEW(int nGuide)
    {
        NOTIFY_GUIDE_VIEW _SendPacket   = new NOTIFY_GUIDE_VIEW();
        _SendPacket.nGuide        = nGuide;
        _SendPacket.SendData(ref m_pGameServer );
    }

    public void SendREQ_GIVE_GUIDE_ITEM( byte btGuideIdex )
    {
        REQ_GIVE_GUIDE_ITEM _SendPacket = new REQ_GIVE_GUIDE_ITEM();
        _SendPacket.btGuideIdex         = btGuideIdex;
        _SendPacket.SendData(ref m_pGameServer );
    }

    public void SendREQ_STRAIGHT_WIN_INFO()
    {
        REQ_STRAIGHT_WIN_INFO _SendPacket = new REQ_STRAIGHT_WIN_INFO();
        _SendPacket.SendData(ref m_pGameServer );
    }


    public void SendREQ_UPDATE_PRINCESSNAME( string _name)
    {
        REQ_UPDATE_PRINCESSNAME _SendPacket = new REQ_UPDATE_PRINCESSNAME();

        _SendPacket.PrincessName = _name;
        _SendPacket.SendData(ref m_pGameServer );
    }

    public void SendREQ_UPDATE_RECOMMAND(byte _IsRecommand)
    {
        REQ_UPDATE_RECOMMAND _SendPacket = new REQ_UPDATE_RECOMMAND();
        _SendPacket.UpdateType           = _IsRecommand;
        _SendPacket.SendData(ref m_pGameServer );
    }
    #endregion Send


    #region 게임 서버 접속 이후 처리할 유저 정보
    /// <summary>
    /// Adds 30 to the offline coin before queueing the normal requests. The ANS_MY_INFO handler
    /// later queues that coin for upload.
    /// </summary>
    public void Reserve_Packet_After_Game_Connection_Success_Make_Char( )
    {
        //근데 왜 서버에서 재화 30개씩 지급해줌 ㅠㅠ 클라이언트에서 지급으로 고침
        GlobalMyInfo.m_nObtained_Offline_Coin += 30;

        Reserve_Packet_After_Game_Connection_Success();
    }

    /// <summary>
    /// Queues the start-up requests in a fixed order. Because the queue is drained at the end of
    /// Execute_ReceivedGamePacket, the first entry goes out right after the connection answer that
    /// called this, and each later one follows the next answer. After the fixed requests comes
    /// either an adventure map load from stage 0 or the emblem chain, both of which end in
    /// Finish_Game_Connection_Process.
    /// </summary>
    public void Reserve_Packet_After_Game_Connection_Success()
    {
        //여기서 변수들을 서버에서 가져온다. (예약해둔다.)
        ST<Util>.inst().Log("Reserve_Packet_After_Game_Connection_Success()" );
        
        add_SendPacketQ( SendREQ_MY_INFO );
        add_SendPacketQ( SendREQ_EXIST_GIFTBOX_NEW );
        
        add_SendPacketQ( SendREQ_JUNGLE_CASH_INFO );
        add_SendPacketQ( SendREQ_JUNGLE_COIN_INFO );
        add_SendPacketQ( SendREQ_DART_INFO ); 
        add_SendPacketQ( SendREQ_STRAIGHT_WIN_INFO ); 


        // The last login date is requested only while no last play time is known yet.
        if (GlobalMyInfo.m_LastPlayTime == 0)
        {
            add_SendPacketQ( SendREQ_LAST_LOGIN_DATE );
        }

        GlobalMyInfo.m_AdvMapLoad.ClearAdventureMapLoadInfo();
        
        // On the first load, the adventure map load starts at stage 0. The loading image is shown
        // only for non-automatic connects.
        if (GlobalMyInfo.m_AdvMapLoad.bFirstLoading == true)
        {
            if (fbUtil.m_IsAutoConnect == false)
                Loading_Img.On_TargetType(LoadingData.eLoadTargetType.LTT_GAME_CONNECTION);
            GlobalMyInfo.m_AdvMapLoad.eAdventureMapLoad = AdventureMapLoad.ADVENTURE_MAP_LOAD_TYPE.AMT_LOAD_BEGIN;
            add_SendPacketQ( SendREQ_ADVENTURE_MAP_INFO, new int[1] { 0 } );
        }
        else
        {
            // Later loads in the login or main lobby go straight to the emblem chain. Other
            // lobbies use the emblem chain in multiplayer and nonstop modes and reload the
            // adventure maps in any other mode.
            switch(G5_OneLobby.inst.mCurLobby)
            {
                case G5_OneLobby.E_LOBBY_TYPE.LOGIN:
                case G5_OneLobby.E_LOBBY_TYPE.MAIN:
                    add_SendPacketQ( SendEmblemAndJoypotINFO );
                    break;

                default:
                    // 어드벤처 맵 로딩
                    // AdventureMap_Loading
                    // 0 ~ 4 step
                    // StageAll
                    if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Multi ||
                        GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Nonstop   )
                    {
                        //SCN_GAME_1 or SCN_GAME_2
                        //우연의 일치!! 멀티 뿐만 아니라 논스톱도 EmblemInfo -> JoypotInfo로 넘어간다!!
                        add_SendPacketQ( SendEmblemAndJoypotINFO );      
                    }
                    else
                    {
                        if (fbUtil.m_IsAutoConnect == false)
                            Loading_Img.On_TargetType(LoadingData.eLoadTargetType.LTT_GAME_CONNECTION);
                        GlobalMyInfo.m_AdvMapLoad.eAdventureMapLoad = AdventureMapLoad.ADVENTURE_MAP_LOAD_TYPE.AMT_LOAD_BEGIN;
                        add_SendPacketQ( SendREQ_ADVENTURE_MAP_INFO, new int[1] { 0 } );
                    }
                    break;
            }
        }
    }

    public void SendREQ_LAST_LOGIN_DATE()
    {
        REQ_LAST_LOGIN_DATE _req = new REQ_LAST_LOGIN_DATE();
        _req.SendData(ref m_pGameServer );
    }

    public void SendREQ_EXIST_GIFTBOX_NEW()
    {
        REQ_EXIST_GIFTBOX_NEW _req = new REQ_EXIST_GIFTBOX_NEW();
        _req.SendData(ref m_pGameServer );
    }

    public void SendREQ_EXIST_GAMEDB_BY_MEBER_NUMBER( long[] memberNo )
    {
        REQ_EXIST_GAMEDB_BY_MEBER_NUMBER _req = new REQ_EXIST_GAMEDB_BY_MEBER_NUMBER();
        
        for (int i = 0 ; i < memberNo.Length ; i ++ )
            _req.Member_Number[i] = memberNo[i];
        
        _req.SendData(ref m_pGameServer );
    }

    public void SendREQ_OTHER_GAME_URL_INFO()
    {
        REQ_OTHER_GAME_URL_INFO _req = new REQ_OTHER_GAME_URL_INFO();
        _req.SendData(ref m_pGameServer );
    }

    public void SendREQ_REENTRY_GAMEROOM()
    {
        REQ_REENTRY_GAMEROOM _req = new REQ_REENTRY_GAMEROOM();
        _req.SendData(ref m_pGameServer );
    }

    public void SendREQ_GAMEROOM_STATE_INFO()
    {
        REQ_GAMEROOM_STATE_INFO _req = new REQ_GAMEROOM_STATE_INFO();
        _req.SendData(ref m_pGameServer );
    }

    /// <summary>
    /// Last step of a successful game connection. It starts the keep-alive thread, runs or clears
    /// the reserved login action outside the login lobby, and invokes the registered callback once
    /// before clearing it. It then hides all loading images and stops the timeout. The friend
    /// existence check starts only when the friend list is still empty.
    /// </summary>
    private void Finish_Game_Connection_Process()
    {
        KeepAliver.StartThread();

        ST<Util>.inst().Log(" --[[  Finish_Game_Connection_Process ]]------ Connect_Img.reservedManual : " + Connect_Img.reservedManual + ",CallBack Desc :" + m_CallBack_description );

        if (G5_OneLobby.E_LOBBY_TYPE.LOGIN != G5_OneLobby.inst.mCurLobby)
        {
            // Automatic connects drop the reserved login action, while manual ones run it.
            if (fbUtil.m_IsAutoConnect)
                G5_OneLobby.inst.ClearReserveLoginNextAction(7);
            else
                G5_OneLobby.inst.RunReserveLoginNextAction();
        }

        if (m_CallBack_AfterFinish_Game_Connection_Process != null)
        {
            ST<Util>.inst().Log(" --[  Finish_Game_Connection_Process ] CallBack() -> " + m_CallBack_description);
            m_CallBack_AfterFinish_Game_Connection_Process.Invoke();
            SetCallBack_Finish_Game_Connection_Process( null, "ok" );
        }
        Loading_Img.OffAll(23);
        TurnOff_WatingConnectSuccess(5);


        if( Friends.GetCount() == 0 )
            CheckingFriendList();
    }
    #endregion
    #region 13초 타이밍체크
    /// <summary>
    /// Starts a connection attempt's timeout with a fresh 13-second budget. The caller byte only
    /// tags the log.
    /// </summary>
    public void TurnOn_WatingConnectSuccess( byte _Caller)
    {
        ST<Util>.inst().Log(" TurnOn_WatingConnectSuccess " + _Caller);
        IsTryOnline = true;
        WaitingDelay = MAX_DELAY_TO_CONNECT_SUCCESS;
    }

    public void TurnOff_WatingConnectSuccess(byte _Caller)
    {
        ST<Util>.inst().Log(" TurnOff_WatingConnectSuccess + " + _Caller);
        IsTryOnline = false;
    }

    /// <summary>
    /// Per-frame connection timeout. For example, at 30 frames per second the 13-second budget runs
    /// out after about 390 calls. The pending callback is then cancelled, the lobby disconnects and
    /// reconnects with the max-delay kick reason, and the countdown is switched off so this fires
    /// once per attempt.
    /// </summary>
    public void Process()
    {

        if (IsTryOnline)
        {
            

            WaitingDelay -= Time.deltaTime;
            
            if (WaitingDelay <= 0.0f)
            {
                SetCallBack_Finish_Game_Connection_Process( null, "Cancel becuz MAX_DELAY");
                G5_OneLobby.inst.Disconnect_n_ReConnect("NetMgr MAX_DELAY_TO_CONNECT_SUCCESS", eKeepAliveEvent.Kick_MaxDelay );
                TurnOff_WatingConnectSuccess(6);
            }
        }
    }

    #endregion
}
