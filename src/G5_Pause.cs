/*
 * Runs the in-game pause overlay as static state. Initiailze caches the pause buttons, background
 * and sound toggles from the scene, and it must run before the other calls. Enable arms or disarms
 * pausing, Execute pauses the current game and shows the overlay, and Resume, Replay and Exit each
 * unpause the game and hide the overlay. Update copies the armed state onto the pause button only
 * when that state has changed.
 */
using UnityEngine;

public static class G5_Pause
{
    static bool m_Enable = false;
    static bool m_btnEnable = false;
    private static GameObject[] pButtons = new GameObject[3];
    private static UIButton m_BtnPause = new UIButton();
    private static UIButton m_PauseBackGround = new UIButton();
    private static UIStateToggleBtn m_Button_Bgm;
    private static UIStateToggleBtn m_Button_Eff_sound;
    private static PackedSprite m_pSprBgm;
    private static PackedSprite m_pSprEffect;
    
    private static void InitButtonsScale()
    {
        // Resets the three overlay buttons to unit scale; Initiailze must have filled pButtons
        // first.
        for (int i = 0; i < 3; i++)
            pButtons[i].transform.localScale = Vector3.one;
    }

    public static void Initiailze()
    {
        pButtons[0] = GameObject.Find("G5_play_ui_bt_resume");
        pButtons[1] = GameObject.Find("G5_play_ui_bt_replay");
        pButtons[2] = GameObject.Find("G5_play_ui_bt_exit");

        InitButtonsScale();

        m_BtnPause = GameObject.Find("G5_play_ui_bt_paused").GetComponent<UIButton>();
        m_PauseBackGround = GameObject.Find("G5_play_ui_img_paused").GetComponent<UIButton>();
        m_Button_Bgm = GameObject.Find("G5_play_ui_bt_backgroundSound").GetComponent<UIStateToggleBtn>();
        m_Button_Eff_sound = GameObject.Find("G5_play_ui_bt_effectSound").GetComponent<UIStateToggleBtn>();

        m_pSprBgm = GameObject.Find("G5_play_ui_bt_backgroundSound_img").GetComponent<PackedSprite>();
        m_pSprEffect = GameObject.Find("G5_play_ui_bt_effectSound_img").GetComponent<PackedSprite>();

        // Frame 0 shows a sound as on and frame 1 as off, matching the saved flags.
        m_pSprBgm.SetCurFrame(GlobalMyInfo.mBgmOn ? 0 : 1);
        m_pSprEffect.SetCurFrame(GlobalMyInfo.mSoundOn ? 0 : 1);
    }

    public static void Enable(bool _IS)
    {
        if (m_PauseBackGround)
            m_PauseBackGround.gameObject.SetActiveRecursively(false);

        // Setting m_btnEnable to the opposite of m_Enable makes the next Update see a change and
        // apply m_Enable to the pause button.
        m_Enable = _IS;
        m_btnEnable = !_IS;

        if (pButtons[0] != null)
            InitButtonsScale();
    }

    public static void Execute()
    {
        if (!m_Enable) return;

        if (G5_OneLobby.inst.m_GameMain != null)
        {
            // The guide's exit handler is called ten times, closing guide popups before the game
            // pauses.
            for (int i = 0; i < 10; i++)
            {
                ST<G5_GameGuideMgr>.inst().G5_play_guide_ui_bt_exit();        //안내팝업 제거
            }

            G5_OneLobby.inst.m_GameMain.OnPause(true);
        }

        m_PauseBackGround.gameObject.SetActiveRecursively(true);
        // Tells the lobby that sound options may change while the game is paused.
        G5_OneLobby.inst.mSoundOptionChanged = true;

        InitButtonsScale();
    }

    public static void Resume()
    {
        if (G5_OneLobby.inst.m_GameMain != null)
        {
            G5_OneLobby.inst.m_GameMain.OnPause(false);
        }
        
        m_PauseBackGround.gameObject.SetActiveRecursively(false);
    }

    public static void Replay()
    {
        if (G5_OneLobby.inst.m_GameMain != null)
        {
            G5_OneLobby.inst.m_GameMain.OnPause(false);

            Enable(false);

            // Adventure releases with argument 0 and Nonstop with 1 before Start2 rebuilds the
            // game. In any other mode the game is not restarted, but the timer is still reset and
            // the overlay hidden.
            if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure)
            {
                G5_OneLobby.inst.m_GameMain.Release(0);
                G5_OneLobby.inst.m_GameMain.Start2();
            }
            else if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Nonstop)
            {
                G5_OneLobby.inst.m_GameMain.Release(1);
                G5_OneLobby.inst.m_GameMain.Start2();
            }

            G5_GameUI.InitTimer_For_Replay();

            m_PauseBackGround.gameObject.SetActiveRecursively(false);
        }
    }

    public static void Exit()
    {
        if (G5_OneLobby.inst.m_GameMain != null)
        {
            G5_OneLobby.inst.m_GameMain.OnPause(false);

            // Adventure returns to the map scene, while Nonstop ends through the game-over state.
            // The overlay is hidden in every case.
            if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Adventure)
            {
                G5_OneLobby.inst.SetCurScene(G5_OneLobby.E_LOBBY_TYPE.MAP);
            }
            else if (GlobalMyInfo.m_CurrentMode == Constants.eGameMode.Nonstop)
            {
                GameStateMgr.SetState(GameStateMgr.eState.GameOver);
            }
        }

        m_PauseBackGround.gameObject.SetActiveRecursively(false);
    }

    // 음향 설정 버튼 클릭
    public static void G5_play_ui_bt_backgroundSound()
    {
        // The saved flag, the music object and the icon frame are flipped together so they stay in
        // step.
        GlobalMyInfo.mBgmOn = !GlobalMyInfo.mBgmOn;

        G5_OneLobby.inst.mGameBgm.SetActiveRecursively(GlobalMyInfo.mBgmOn);

        m_Button_Bgm.ToggleState();
        m_pSprBgm.SetCurFrame(GlobalMyInfo.mBgmOn ? 0 : 1);
    }

    public static void G5_play_ui_bt_effectSound()
    {
        GlobalMyInfo.mSoundOn = !GlobalMyInfo.mSoundOn;

        m_Button_Eff_sound.ToggleState();
        m_pSprEffect.SetCurFrame(GlobalMyInfo.mSoundOn ? 0 : 1);
    }

    public static void Update()
    {
        if (m_BtnPause == null) return;
        // Returns when the button already matches, so controlIsEnabled is written only when the
        // state changes.
        if (m_btnEnable == m_Enable) return;

        m_BtnPause.controlIsEnabled = m_Enable;
        m_btnEnable = m_Enable;
    }

}
