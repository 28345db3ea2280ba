/*
 * Shows the adventure stage select screen for five stages and turns a click into a delayed switch
 * to the map lobby. Start caches each stage's normal and cleared buttons. Reset then unlocks
 * stages up to the highest of stages 1 to 4 whose emblem the player owns, shows cleared markers
 * through CheckStageClear, and puts lock images on the rest. OnSelectStage records the stage and
 * time, and Update switches to the MAP lobby two seconds later.
 */
using System;
using UnityEngine;
using Messenger;

public class G5_OneLobbyStage : G5_OneLobbyBase {
    GameObject m_UseImg;
    /// <summary>
    /// -1 means no stage has been chosen; once set, further clicks are ignored.
    /// </summary>
    int m_SelectedStage = -1;
    /// <summary>
    /// Highest unlocked stage index; stage 0 is always open.
    /// </summary>
    int m_LastStage = 0;
    GameObject[] m_LockImg = new GameObject[5];
    GameObject[] m_StarImg = new GameObject[5];
    UIButton[] m_ClearBtn = new UIButton[5];
    UIButton[] m_NormalBtn = new UIButton[5];
    /// <summary>
    /// Makes Reset do nothing until Start has filled the button arrays.
    /// </summary>
    bool m_bStarted = false;
    DateTime m_SelectedTime;

    public override void Start() {
        m_SelectedStage = -1;

        for (int i = 0; i < 5; i++)
        {
            string szName = string.Format("G5_adv_stageselect_ui_bt_map{0:00}", i);
            m_ClearBtn[i] = GameObject.Find(szName + "_f").GetComponent<UIButton>();
            m_NormalBtn[i] = GameObject.Find(szName).GetComponent<UIButton>();
        }

        m_bStarted = true;
        Reset();

        if (false == KeepAliveEventor.IsOn)
        {
            KeepAliver.Kick(eKeepAliveEvent.Kick_Resume);
        }
    }

    public void Reset()
    {
        if (m_bStarted == false)
            return;

        int i = 0;

        // Stage i is unlocked by owning the emblem of stage data i, and the highest owned index
        // wins. For example, owning only stage 3's emblem gives m_LastStage 3 and opens stages 0
        // to 3.
        i = 1; // 1 ~ 4

        for (; i < 5; ++i)
        {
            bool bHas = GlobalMyInfo.mMyEmblems.HasEmblem(DataManager.m_StageData[i].mEmbCode);
            if (bHas)                       
                m_LastStage = i;            
        }

        G5_OneLobby.inst.DestroyObj(m_UseImg);
        m_UseImg = null;

        i = 0;
        for (; i < 5; ++i)
        {
            // Cleared buttons start hidden and reappear only through CheckStageClear; the old lock
            // image is destroyed before being rebuilt.
            m_ClearBtn[i].gameObject.SetActiveRecursively(false);

            string szName = string.Format("G5_adv_stageselect_ui_bt_map{0:00}", i);

            G5_OneLobby.inst.DestroyObj(m_LockImg[i]);                                                

            // Unlocked stages keep their normal button, and the last one gets the in-use marker.
            // Locked stages lose the normal button and get a lock image under the child named with
            // _0.
            if (i <= m_LastStage)
            {
                // clear check
                CheckStageClear(i);

                if (i == m_LastStage)
                    m_UseImg = G5_OneLobby.inst.CreateObj("UI_data/prefab/G5_adv_stage_ui_used", szName, new Vector3(0.6f, -0.5f, -0.3f));
            }
            else if (i > m_LastStage)
            {
                m_NormalBtn[i].gameObject.SetActiveRecursively(false);
                // 잠금                
                m_LockImg[i] = G5_OneLobby.inst.CreateObj("UI_data/prefab/G5_adv_stage_ui_rock", szName + "_0");
            }
        }        
    }
	
	public override void Update() {                
        if (m_SelectedStage != -1)
        {
            // The scene change happens two seconds after the click, while the loading image
            // started in OnSelectStage is showing.
            if ((DateTime.Now - m_SelectedTime).TotalSeconds >= 2.0)
            {
                GlobalMyInfo.m_StageData.CurrentStage = m_SelectedStage;
                G5_OneLobby.inst.SetCurScene(G5_OneLobby.E_LOBBY_TYPE.MAP);
            }
        }
    }

    public void ChangeScene_WhenLoadingEnd ( int _Stage )
    {
        GlobalMyInfo.m_StageData.CurrentStage = _Stage;
        
        // Only a start stage goes through the loading screen; other stages switch to MAP directly.
        if( GlobalMyInfo.m_StageData.IsStartStage(_Stage))
            Loading_Img.On ( new SetCurSceneAfterLoading ( G5_OneLobby.inst.SetCurScene ), G5_OneLobby.E_LOBBY_TYPE.MAP );
        else
            G5_OneLobby.inst.SetCurScene ( G5_OneLobby.E_LOBBY_TYPE.MAP );
    }
	
	public void OnDisabledStage ( int nStage ) {
		ST<Util>.inst().Log("OnDisabledStage ::: " + nStage);
        if (m_SelectedStage != -1)
        {
            ST<Util>.inst().Log("Already select===" + m_SelectedStage);
            return;
        }

        // The message id is offset by the stage number, so each locked stage has its own message.
        GlobalPopup.Popup(70000079 + nStage);
    }
	
	public void OnSelectStage(int nStage) {
        ST<Util>.inst().Log("Push Select ===" + nStage);
        if (m_SelectedStage != -1)
        {
            ST<Util>.inst().Log("Already select===" + m_SelectedStage);
            return;
        }

        Loading_Img.On_Unlimit(5);

		m_SelectedStage = nStage;

        m_SelectedTime = DateTime.Now;
        ST<Util>.inst().Log("Reserve Stage===" + nStage);
    }

    MyMap.Grade GetServerMapGrade(uint _mapCode, ref ADVENTURE_MAP_INFO[] pMapInfo, byte btCount)
    {
        MyMap.Grade Grade = MyMap.Grade.None;
        // Scans the first btCount entries, skipping code 0, and returns the ranking of the first
        // entry matching _mapCode, or None if there is no match.
        for (int i = 0; i < btCount; ++i)
        {
            uint nCode = pMapInfo[i]._Code;
            if (nCode == 0) continue;

            if (nCode == _mapCode)
            {
                // _Ranking 이 bt형으로 들어오면 escape char가 낑겨들어가는 cpp cli 호환문제.
                Grade = (MyMap.Grade)pMapInfo[i]._Ranking;
                break; 
            }
        }
        return Grade;
    }

    public override void NetworkUpdate(ref PACKET _ReceivedPacket) {        
    }

    public override void Clear()
    {
        Loading_Img.OffAll(7);

        foreach (GameObject LockImg in m_LockImg)
        {
            if (LockImg)
                G5_OneLobby.inst.DestroyObj(LockImg);
        }

        foreach (GameObject StarImg in m_StarImg)
        {
            if (StarImg)
                G5_OneLobby.inst.DestroyObj(StarImg);
        }

        if (m_UseImg)
        {
            G5_OneLobby.inst.DestroyObj(m_UseImg);
            m_UseImg = null;
        }

        // Destroying a UIButton removes only that component, not its game object.
        foreach (UIButton clearBtn in m_ClearBtn)
        {
            if (clearBtn)
                UnityEngine.Object.DestroyObject(clearBtn);
        }

        foreach (UIButton normalBtn in m_NormalBtn)
        {
            if (normalBtn)
                UnityEngine.Object.DestroyObject(normalBtn);
        }
    }

    public void CheckStageClear(int _Index)
    {
        string szName = string.Format("G5_adv_stageselect_ui_bt_map{0:00}", _Index);
        // A perfect clear shows the cleared button variant with a star image below it; the star is
        // stored so Clear can destroy it.
        if (GlobalMyInfo.m_StageData.IsPerfectClear(_Index) && m_ClearBtn[_Index])
        {
            m_ClearBtn[_Index].gameObject.SetActiveRecursively(true);
            m_StarImg[_Index] = G5_OneLobby.inst.CreateObj("UI_data/prefab/G5_adv_stage_ui_star", m_ClearBtn[_Index].transform, new Vector3(0.0f, -0.8f, -0.3f));
        }
    }
}
