/*
 * Drives the options screen, where each setting is a global flag on GlobalMyInfo paired with a
 * toggle button and a state sprite. The constructor finds all of these by scene object name, and
 * Start aligns them with the stored flags. Each handler flips its flag and shows sprite frame 0
 * for on and 1 for off. It also toggles its button, so the button stays in step with the flag.
 * Update switches the login indicator every frame.
 */
using UnityEngine;

public class G5_OneLobbyOption : G5_OneLobbyBase 
{
    UIStateToggleBtn m_Button_Bgm;
    UIStateToggleBtn m_Button_Eff_sound;
    UIStateToggleBtn m_Button_Vibration;
    UIStateToggleBtn m_Button_JoypotAlarm;
    UIStateToggleBtn m_Button_DartAlarm;

    /// <summary>
    /// The entries are, in order, sound, effect sound, vibration, joypot alarm and the "rull"
    /// alarm. Start and every handler index by these positions, so the order must stay the same.
    /// </summary>
    PackedSprite[] sprChangeList;

    SpriteText m_MyNick;
    PackedSprite m_LoginStateText;

    #region public functions
    public G5_OneLobbyOption()
    {
        m_LoginStateText = GameObject.Find("G5_option_ui_img_login").GetComponent<PackedSprite>();
        
        m_Button_Bgm = GameObject.Find("G5_option_ui_bt_sound0").GetComponent<UIStateToggleBtn>();
        m_Button_Eff_sound = GameObject.Find("G5_option_ui_bt_eff0").GetComponent<UIStateToggleBtn>();
        m_Button_Vibration = GameObject.Find("G5_option_ui_bt_shock0").GetComponent<UIStateToggleBtn>();
        m_Button_JoypotAlarm = GameObject.Find("G5_option_ui_bt_joy0").GetComponent<UIStateToggleBtn>();
        m_Button_DartAlarm = GameObject.Find("G5_option_ui_bt_rull0").GetComponent<UIStateToggleBtn>();

        //Button state
        sprChangeList = new PackedSprite[5];
        sprChangeList[0] = GameObject.Find("G5_option_ui_bt_sound0_img").GetComponent<PackedSprite>();
        sprChangeList[1] = GameObject.Find("G5_option_ui_bt_eff0_img").GetComponent<PackedSprite>();
        sprChangeList[2] = GameObject.Find("G5_option_ui_bt_shock0_img").GetComponent<PackedSprite>();
        sprChangeList[3] = GameObject.Find("G5_option_ui_bt_joy0_img").GetComponent<PackedSprite>();
        sprChangeList[4] = GameObject.Find("G5_option_ui_bt_rull0_img").GetComponent<PackedSprite>();
    }

    /// <summary>
    /// The finalizer runs on the garbage collector's schedule and only clears the array entries.
    /// </summary>
    ~G5_OneLobbyOption()
    {
        for (uint i = 0; i < 5; ++i)
        {
            sprChangeList[i] = null;
        }
    }

    public override void Start()
    {
        // Each button is toggled once from its initial state only when its flag is on. The sprite
        // frame is set either way.
        if (GlobalMyInfo.mBgmOn == true)
        {
            m_Button_Bgm.ToggleState();
        }
        sprChangeList[0].SetCurFrame(GlobalMyInfo.mBgmOn ? 0 : 1);

        if (GlobalMyInfo.mSoundOn == true)
        {
            m_Button_Eff_sound.ToggleState();
        }
        sprChangeList[1].SetCurFrame(GlobalMyInfo.mSoundOn ? 0 : 1);


        if (GlobalMyInfo.mVibOn == true)
        {
            m_Button_Vibration.ToggleState();
        }
        sprChangeList[2].SetCurFrame(GlobalMyInfo.mVibOn ? 0 : 1);


        if (GlobalMyInfo.mJoypotAlarmOn == true)
        {
            m_Button_JoypotAlarm.ToggleState();
        }
        sprChangeList[3].SetCurFrame(GlobalMyInfo.mJoypotAlarmOn ? 0 : 1);


        if (GlobalMyInfo.mDartAlarmOn == true)
        {
            m_Button_DartAlarm.ToggleState();
        }
        sprChangeList[4].SetCurFrame(GlobalMyInfo.mDartAlarmOn ? 0 : 1);



        // The address label is filled once, in Start, and is not refreshed afterwards.
        GameObject.Find("G5_option_ui_txt_address").GetComponent<SpriteText>().Text = DataManager.GetFullAddress(GlobalMyInfo.m_LocalInfo);

        m_MyNick = GameObject.Find("G5_option_ui_txt_logindata").GetComponent<SpriteText>();
        RefreshUserName();
    }

    public void RefreshUserName()
    {
        // A default user shows "-" instead of a nickname.
        if( GlobalMyInfo.IsDefaultUser() )
            m_MyNick.Text = "-";
        else
            m_MyNick.Text = GlobalMyInfo.m_NickName;
    }

    public override void Update()
    {
        // Runs every frame: frame 0 marks a default user and frame 1 any other user.
        if( GlobalMyInfo.IsDefaultUser() )
            m_LoginStateText.SetCurFrame( 0 );
        else
            m_LoginStateText.SetCurFrame( 1 );
    }
    #endregion

    #region button event
    public void G5_option_ui_bt_sound0()
    {
        // Only one background music object is switched, the game one during play and the lobby one
        // otherwise. The other object keeps its state until the next toggle.
        GlobalMyInfo.mBgmOn = !GlobalMyInfo.mBgmOn;

        if (G5_OneLobby.inst.IsPlayingGameState())
        {
            G5_OneLobby.inst.mGameBgm.SetActiveRecursively(GlobalMyInfo.mBgmOn);
        }
        else
        {
            G5_OneLobby.inst.mLobbyBgm.SetActiveRecursively(GlobalMyInfo.mBgmOn);
        }
        
        sprChangeList[0].SetCurFrame(GlobalMyInfo.mBgmOn ? 0 : 1);

        m_Button_Bgm.ToggleState();
    }

    public void G5_option_ui_bt_eff0()
    {
        // Only the flag changes here. The result screen reads mSoundOn when it mutes the win or
        // lose sound.
        GlobalMyInfo.mSoundOn = !GlobalMyInfo.mSoundOn;

        sprChangeList[1].SetCurFrame(GlobalMyInfo.mSoundOn ? 0 : 1);

        m_Button_Eff_sound.ToggleState();
    }


    public void G5_option_ui_bt_shock0()
    {
        // Flips the vibration flag and keeps the sprite and button in step, as the other handlers
        // do.
        GlobalMyInfo.mVibOn = !GlobalMyInfo.mVibOn;

        sprChangeList[2].SetCurFrame(GlobalMyInfo.mVibOn ? 0 : 1);

        m_Button_Vibration.ToggleState();
    }

    public void G5_option_ui_bt_joy0()
    {
        GlobalMyInfo.mJoypotAlarmOn = !GlobalMyInfo.mJoypotAlarmOn;

        sprChangeList[3].SetCurFrame(GlobalMyInfo.mJoypotAlarmOn ? 0 : 1);

        m_Button_JoypotAlarm.ToggleState();
    }


    public void G5_option_ui_bt_rull0()
    {
        GlobalMyInfo.mDartAlarmOn = !GlobalMyInfo.mDartAlarmOn;

        sprChangeList[4].SetCurFrame(GlobalMyInfo.mDartAlarmOn ? 0 : 1);

        m_Button_DartAlarm.ToggleState();
    }
    #endregion
}
