/*
 * Sets up the main lobby page. It shows the nonstop and multi buttons only when the matching
 * emblem is owned, restarts the main background sound and updates the play-day counter. When the
 * first guide is not shown, it then shows newly obtained emblems. Emblems appear one at a time in
 * a popup that ShowEmblemPopUp builds on first use; RefreshCurEmb draws entry mCurEmb of
 * mLastObtainedEmblems, and each press in the popup goes to G5_main_ui_dia_emblum, which advances
 * until the list ends. Start, G5_guide_ui_bt_end and CheckGetEmblem call ShowEmblemPopUp(true)
 * before RefreshCurEmb, so the popup exists when it is drawn.
 */
using UnityEngine;

public class G5_OneLobbyMain : G5_OneLobbyBase
{

   
    GameObject m_btn_Nonstop;
    UIButton m_btn_Multi;

    bool m_Enable_Nonstop;
    bool m_Enable_Multi;

    UIButton m_btnEmblem;
    GameObject mObtainedEmblem;
    int mCurEmb;

    /// <summary>
    /// Static, so it counts Start calls across all instances for the whole run; the
    /// Recommand_GoAppStore popup is offered only while it is still 0.
    /// </summary>
    static int m_OpenCount = 0;

    Transform mParentTransform;

    /// <summary>
    /// Builds the popup on first use only: the prefab is placed under G5_main at local z -48, and
    /// both its own button and G5_emblem_ui_bt_end are routed to G5_main_ui_dia_emblum. If G5_main
    /// cannot be found, the method returns without showing or hiding anything.
    /// </summary>
    void ShowEmblemPopUp(bool _Show)
    {
        if (m_btnEmblem == null)
        {
            GameObject baseObj = GameObject.Find("G5_main");

            if( baseObj == null )
            {
                return;
            }

            if( mParentTransform == null )
            {
                mParentTransform = baseObj.transform;
            }

            GameObject obj = G5_OneLobby.inst.CreateObj_KeepPos("UI_data/prefab/", "G5_joy_ui_dia_emblum", mParentTransform );

            obj.transform.localPosition = new Vector3(0, 0, -48);

            m_btnEmblem = obj.GetComponent<UIButton>();
            m_btnEmblem.methodToInvoke = "G5_main_ui_dia_emblum";

            UIButton emblemEndBtn = GameObject.Find("G5_emblem_ui_bt_end").GetComponent<UIButton>();
            emblemEndBtn.methodToInvoke = "G5_main_ui_dia_emblum";
        }

        m_btnEmblem.gameObject.SetActiveRecursively(_Show);
    }

	public override void Start()
	{
        G5_ItemShop.Release(false);
        Loading_Img.OffAll(3);

        G5_MouseMgr.Initialize();
        mParentTransform = GameObject.Find("G5_main").transform;

        if(Application.isEditor)
        {
            G5_Global.IsOpenedNotice = true;
        }

        m_btn_Nonstop = GameObject.Find("G5_main_ui_bt_dun");

        m_Enable_Nonstop = GlobalMyInfo.isHaveEmblem((int)Constants.EmblemCode_Nonstop);

        // 무한던전
        if (m_Enable_Nonstop == true)
        {
            m_btn_Nonstop.SetActiveRecursively(true);
        }
        else
        {
            m_btn_Nonstop.SetActiveRecursively(false);
        }

        m_btn_Multi = GameObject.Find("G5_main_ui_bt_multi").GetComponent<UIButton>();

        m_Enable_Multi = GlobalMyInfo.isHaveEmblem((int)Constants.EmblemCode_Multi);

        // 멀티플레이
        if (m_Enable_Multi == true)
        {
            m_btn_Multi.gameObject.SetActiveRecursively(true);
        }
        else
        {
            m_btn_Multi.gameObject.SetActiveRecursively(false);
        }

        // Any existing object named g5_bgm_main is destroyed before a new one is created and given
        // that name, so repeated Starts keep a single copy.
        GameObject seed_bgm = GameObject.Find("g5_bgm_main");
        if (seed_bgm)
        {
            G5_OneLobby.inst.DestroyObj(seed_bgm);
        }
        seed_bgm = G5_OneLobby.inst.CreateObj("sound/g5_bgm_main", "0GUI");
        seed_bgm.name = "g5_bgm_main";


        // The date is packed as Year*10000 + Month*100 + Day. The counter rises by one on the
        // first Start of each new day; otherwise it is set to 1 if it is still 0.
        GlobalMyInfo.m_NowPlayTime = System.DateTime.Now.Year * 10000 + System.DateTime.Now.Month * 100 + System.DateTime.Now.Day;
        if (GlobalMyInfo.m_LastPlayTime != GlobalMyInfo.m_NowPlayTime && GlobalMyInfo.m_LastPlayTime != 0)
        {
            GlobalMyInfo.m_nTodayConnectionCount++;
        }
        else
        {
            if (GlobalMyInfo.m_nTodayConnectionCount == 0)
                GlobalMyInfo.m_nTodayConnectionCount = 1;
        }
        GlobalMyInfo.m_LastPlayTime = GlobalMyInfo.m_NowPlayTime;

        // ver 0.8 튜토리얼을 처음 실행했으면 공지/광고를 띄우지 않고 튜토리얼을 진행한다.
        bool is_first_guide = ST<G5_GameGuideMgr>.inst().ShowGuide(GuideData.GuideType.First_Guide, false);
        // Emblems are checked only when the first guide is not shown; when it is shown,
        // m_bChangedEmblem is set and no popup opens here.
        if (false == is_first_guide)
        {
            GlobalMyInfo.mMyEmblems.CheckObtainEmblem();
            if (GlobalMyInfo.mMyEmblems.mLastObtainedEmblems.Count == 0)
            {
                // 엠블렘을 획득한것이 없는 경우 튜토리얼을 완료한 후에 아무것도 띄우지 않는다.
                if (GlobalMyInfo.m_IsRecommend == false && m_Enable_Multi == true && m_OpenCount == 0 && !UnityEngine.Application.isEditor)
                {
                    // Needs all four conditions: not yet recommended, multi enabled, first Start
                    // of the run, and not running in the editor.
                    GlobalPopup.Popup(StringMgr.GetDesc(70000203), ePopupStyle._YesNo, G5_OneLobby.inst.Recommand_GoAppStore);
                }
            }
            else
            {
                // 엠블렘을 획득한 것이  경우 튜토리얼을 완료 후 엠블듬 획득 팝업을 보여준다.
                ShowEmblemPopUp(true);
                mCurEmb = 0;
                RefreshCurEmb();
                GlobalMyInfo.m_bChangedEmblem = true;
            }
        }
        else
        {
            GlobalMyInfo.m_bChangedEmblem = true;
        }

        m_OpenCount++;

        G5_OneLobby.inst.RefreshExclmataionMark();
	}

	public override void Clear()
	{
        GameObject seed_bgm = GameObject.Find("g5_bgm_main");
        if (seed_bgm)
        {
            G5_OneLobby.inst.DestroyObj(seed_bgm);
        }
	}

    public override void Update()
    {
        if (Application.isEditor)
        {
            return;
        }
    }

    public void G5_main_ui_bt_dun_dis()
    {
        GlobalPopup.Popup(70000109);
    }

    public void G5_main_ui_bt_multi_dis()
    {
        GlobalPopup.Popup(70000110);
    }

    public void G5_guide_ui_bt_end()
    {
        // Uses the list left by the last CheckObtainEmblem call without checking again.
        if (GlobalMyInfo.mMyEmblems.mLastObtainedEmblems.Count == 0)
        {
            ShowEmblemPopUp(false);
        }
        else
        {
            ShowEmblemPopUp(true);
            mCurEmb = 0;
            RefreshCurEmb();
        }
    }

    /// <summary>
    /// Replaces the emblem drawn before. The prefab path joins code and level, so code 12 at level
    /// 3 loads "UI_data/prefab/emblum/emblum_12_3". mCurEmb must be below the list count.
    /// </summary>
    void RefreshCurEmb()
    {
        G5_OneLobby.inst.DestroyObj(mObtainedEmblem);

        int emblemCode = (int)GlobalMyInfo.mMyEmblems.mLastObtainedEmblems[mCurEmb].mCode;

        mObtainedEmblem = G5_OneLobby.inst.CreateObj
            ( "UI_data/prefab/emblum/emblum_" + emblemCode + "_" + GlobalMyInfo.GetEmblemLevel(emblemCode), 
            m_btnEmblem.gameObject.transform, 
            new Vector3(-4.2f, 0, -0.3f));

        // 진화에서만 쓰이기 때문에 그냥...
        mObtainedEmblem.GetComponent<UIButton>().scriptWithMethodToInvoke = G5_OneLobby.inst;
        // Presses on the emblem itself go to G5_OneLobby.inst under the same method name as the
        // popup button.
        mObtainedEmblem.GetComponent<UIButton>().methodToInvoke = "G5_main_ui_dia_emblum";

        string tName = GlobalMyInfo.GetEmblemNameString(emblemCode);
        string tDesc = GlobalMyInfo.GetEmblemDescString(emblemCode, true);

        GameObject tNameObj = GameObject.Find("G5_joy_ui_emblumTxt0");
        GameObject tDescObj = GameObject.Find("G5_joy_ui_emblumTxt1");

        if (tNameObj != null)
        {
            tNameObj.GetComponent<SpriteText>().Text = tName;
        }
        if (tDescObj != null)
        {
            tDescObj.GetComponent<SpriteText>().Text = tDesc;
        }

        // The obtain effect is spawned again for each emblem shown.
        G5_OneLobby.inst.CreateObj_KeepPos("effect_prefab/", "g5_emblem_get" );
    }

    /// <summary>
    /// With two emblems, Start shows index 0, the first press shows index 1 and the second press
    /// hides the popup.
    /// </summary>
    public void G5_main_ui_dia_emblum()
    {
        if ((++mCurEmb) >= GlobalMyInfo.mMyEmblems.mLastObtainedEmblems.Count)
        {
            ShowEmblemPopUp(false);
        }
        else
        {
            RefreshCurEmb();
        }
    }

    /// <summary>
    /// Same as the emblem branch of Start, but callable later; when nothing new was obtained, the
    /// popup is hidden instead.
    /// </summary>
    public void CheckGetEmblem()
    {
        GlobalMyInfo.mMyEmblems.CheckObtainEmblem();
        if (GlobalMyInfo.mMyEmblems.mLastObtainedEmblems.Count == 0)
        {
            ShowEmblemPopUp(false);
        }
        else
        {
            ShowEmblemPopUp(true);
            mCurEmb = 0;
            RefreshCurEmb();
            GlobalMyInfo.m_bChangedEmblem = true;
        }
    }

    public void SetGameUserData_toHSP()
    {
    }


    public void G5_login_ui_bt_respect()
    {
    }

    public void SetDrametorLogoEnable(bool _Enable)
    {
    }

    public void Refresh_NoticeImg(string _imgUrl)
    {
    }

    public void Refresh_PromotionImg(string _imgUrl)
    {
    }
}
