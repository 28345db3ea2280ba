/// <summary>
/// Friend-match form of the random multiplayer lobby. Start preloads block data, sets the game mode
/// to Multi and the fight-to-friend flag, then runs the base start. Picking a friend hides the
/// list, records the guest in GlobalMyInfo.m_Invite and sends an invite with both players' names
/// and member numbers. The ready button sends a start-game request, and closing the item shop only
/// refreshes the equipped-item display.
/// </summary>
public class G5_OneLobbyMultiFriend : G5_OneLobbyMultiRandom
{
    // 리스트
    UIScrollList m_scrollFriendList;
    string m_SelectedName;

    public G5_OneLobbyMultiFriend()
    {
    }

    public override void Start()
    {
        ST<PreLoadMgr>.inst().Initialize();
        G5_BlockMgr.PreLoad();
        GlobalMyInfo.m_CurrentMode = Constants.eGameMode.Multi;
        GlobalMyInfo.m_IsFightToFriend = true;
        base.Start();
    }

    protected override void ANS_GAMEROOMUSER_LIST_2_USER()
    {
        ST<FriendList>.inst().Hide();

        // When the room's user list arrives, the friend list is closed and the waiting-time text
        // is cleared.
        m_Static_WaitingTime.Text = "";
    }

    /// <summary>
    /// 멀티 게임을 시작.
    /// </summary>
    public override void Push_ReadyButton()
    {
        SendReq_Start_Game(REQ_START_GAME.eStartType.START_TYPE);
    }

    /// <summary>
    /// The opponent's slot opens the friend list, unless ready; the friend picked is invited.
    /// </summary>
    public override void G5_multi_randomM_ui_bt_userPhotoBack1()
    {
        base.G5_multi_randomM_ui_bt_userPhotoBack1();
        if (!IsReadyState())
            ST<FriendList>.inst().Show(OnSelectFriend);
    }

    public void OnSelectFriend(FriendInfo SelFriend)
    {
        // The selection is dropped without an invite while IsPopup_by3GCheck reports true.
        if (G5_OneLobby.inst.IsPopup_by3GCheck())
            return;

        m_SelectedName = SelFriend.Name;
        ST<FriendList>.inst().Hide();

        InviteFriend(m_SelectedName, SelFriend.MemberNo);
    }

    public void InviteFriend(string _Name, long _MemberNo)
    {
        string myName = GlobalMyInfo.m_NickName;
        long myMemberNo = GlobalMyInfo.m_MemberNo;

        // The guest's name and member number are kept on the shared invite record, and the request
        // is sent from those stored values.
        GlobalMyInfo.m_Invite.Guest_Name = _Name;
        GlobalMyInfo.m_Invite.Guest_MemberNo = _MemberNo;

        ST<G5_NetMgr>.inst().SendEVENT_INVITE_FRIEND(myName, myMemberNo, GlobalMyInfo.m_Invite.Guest_Name, GlobalMyInfo.m_Invite.Guest_MemberNo);
    }


    protected override void Initialize_AllControl()
    {
        base.Initialize_AllControl();
        ST<FriendList>.inst().Hide();

        // Clears the continue-count text for both player slots, indexes 0 and 1.
        for (int i = 0; i < 2; ++i)
        {
            ShowContinueCount(i, "");
        }

    }

    public override void After_Close()
    {
        Refresh_Show_Equiped_Items();
    }

    protected override void Initialize_AllControl_Enemy()
    {

        base.Initialize_AllControl_Enemy();

    }

}
