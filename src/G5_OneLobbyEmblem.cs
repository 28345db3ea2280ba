/*
 * Shows the emblem collection as four pages of eight slots. RefreshCurPage rebuilds every slot
 * from the emblem's level and shows a new-mark effect once per new emblem. The up and down buttons
 * move between pages. OnEmblem and emblum_null take a slot index, fill the popup's name and
 * description, and spawn a large copy of the emblem; G5_emblem_ui_img_popup closes it. Clear
 * destroys the spawned objects and clears all new marks.
 */
using UnityEngine;

public class G5_OneLobbyEmblem : G5_OneLobbyBase
{
    /// <summary>
    /// Four pages of eight give emblem ids 0 to 31.
    /// </summary>
    const int PAGECOUNT = 4;
    const int EMB_PER_PAGE = 8;
    /// <summary>
    /// Entry 0 holds the popup's name text and entry 1 its description.
    /// </summary>
    const int EMB_DATA_COUNT = 2;

    UIPanel m_dlgPage = new UIPanel(); // 엠블럼 패널
    GameObject[] mEmblem = new GameObject[EMB_PER_PAGE];
    GameObject[] mNewEff = new GameObject[EMB_PER_PAGE];
    SpriteText[] mEmblemName = new SpriteText[EMB_PER_PAGE];
    SpriteText[] mEmbData = new SpriteText[EMB_DATA_COUNT];

    UIButton m_btnPopup;
    int m_nCurPage;
    GameObject mPopupEmblem;


    public override void Start()
    {
        mEmbData[0] = GameObject.Find("G5_emblem_ui_txt_data0").GetComponent<SpriteText>();
        mEmbData[1] = GameObject.Find("G5_emblem_ui_txt_data1").GetComponent<SpriteText>();

        m_btnPopup = GameObject.Find("G5_emblem_ui_img_popup").GetComponent<UIButton>();
        m_btnPopup.gameObject.SetActiveRecursively(false);

        UIButton btnPrev = GameObject.Find("G5_emblem_ui_bt_prevScene").GetComponent<UIButton>();
        // The back button calls OnEmblemPrevScene on G5_OneLobby.
        btnPrev.scriptWithMethodToInvoke = (G5_OneLobby.inst);
        btnPrev.methodToInvoke = ("OnEmblemPrevScene");

        // 여기부터 패널에 필요한 효과들..
        m_dlgPage = GameObject.Find("G5_emblem_ui_panal_emblem0").GetComponent<UIPanel>();

        if (m_dlgPage == null) 
            DebugMessageMgr.Log("ERROR :: G5_emblem_ui_panal_emblem0 " );

        GlobalMyInfo.m_bChangedEmblem = false; //체인지 초기화를 해준다.

        for (int i = 0; i < EMB_PER_PAGE; ++i)
            mEmblemName[i] = GameObject.Find("G5_emblem_ui_txt_emblem" + i).GetComponent<SpriteText>();

        RefreshCurPage();
    }

    public override void Update()
    {

    }

    public override void Clear()
    {
        base.Clear();
        for (int i = 0; i < EMB_PER_PAGE; ++i)
            G5_OneLobby.inst.DestroyObj(mEmblem[i]);

        G5_OneLobby.inst.DestroyObj(mPopupEmblem);

        for (int i = 0; i < EMB_PER_PAGE; ++i)
            G5_OneLobby.inst.DestroyObj(mNewEff[i]);

        // Leaving the screen clears the new flags of all emblems.
        GlobalMyInfo.mMyEmblems.AllClearNewCheck();

        m_btnPopup = null;
        m_dlgPage = null;

        for (int i = 0; i < EMB_PER_PAGE; ++i)
            mEmblemName = null;

        for (int i = 0; i < EMB_DATA_COUNT; ++i)
            mEmbData = null;
        
    }

    public void G5_emblem_ui_bt_up()
    {
        // Page indexes stay within 0 to PAGECOUNT - 1.
        if (m_nCurPage == 0) return; // 첫 페이지에서는 반응하지 않는다.

        m_nCurPage--; // 현재페이지 감소.
        RefreshCurPage();
    }

    public void G5_emblem_ui_bt_down()
    {
        if (m_nCurPage == PAGECOUNT - 1) return; // 마지막 페이지 버티컬 체크

        m_nCurPage++; // 현재페이지 증가.
        RefreshCurPage();
    }

    /// <summary>
    /// 엠블럼 터치시 호출
    /// </summary>
    /// <param name="nIndex"></param>
    public void OnEmblem(int nIndex)
    {
        m_btnPopup.gameObject.SetActiveRecursively(true);

        // The emblem id is page times 8 plus slot; page 2, slot 3 gives id 19.
        int id = m_nCurPage * EMB_PER_PAGE + nIndex;
        mEmbData[0].Text = StringMgr.GetName(id); //엠블럼의 이름을 세팅한다.
        MyEmblem myEmblem = GlobalMyInfo.mMyEmblems.GetEmblem(id);
        mEmbData[1].Text = GlobalMyInfo.GetEmblemDescString(id, true); //엠블럼의 설명을 세팅한다 - 레벨업 했는지 안했는지는 true냐 false~
        
        // A level of -1 means the emblem is not obtained, so no large image is spawned. Otherwise
        // the prefab emblum_<id>_<level> is used, such as emblum_19_2.
        if (myEmblem.m_nLevel != -1)
        {
            mPopupEmblem = G5_OneLobby.inst.CreateObj("UI_data/prefab/emblum/emblum_" + id + "_" + myEmblem.m_nLevel, "G5_emblem_ui_img_popupEm");
            mPopupEmblem.GetComponent<UIButton>().scriptWithMethodToInvoke = G5_OneLobby.inst;
            mPopupEmblem.GetComponent<UIButton>().methodToInvoke = "emblum_null";

        }
    }

    public void emblum_null(int nIndex)
    {
        m_btnPopup.gameObject.SetActiveRecursively(true);

        int id = m_nCurPage * EMB_PER_PAGE + nIndex;
        mEmbData[0].Text = StringMgr.GetName(id); //엠블럼의 이름을 세팅한다.
        MyEmblem myEmblem = GlobalMyInfo.mMyEmblems.GetEmblem(id);
        mEmbData[1].Text = GlobalMyInfo.GetEmblemDescString(id, false); //엠블럼의 설명을 세팅한다 - 레벨업 했는지 안했는지는 true냐 false~

        // Always spawns the null prefab and passes false for the description.
        mPopupEmblem = G5_OneLobby.inst.CreateObj("UI_data/prefab/emblum/emblum_null", "G5_emblem_ui_img_popupEm");
        mPopupEmblem.GetComponent<UIButton>().scriptWithMethodToInvoke = G5_OneLobby.inst;
    }

    public void G5_emblem_ui_img_popup() // 기존에 있던 팝업 제거
    {
        m_btnPopup.gameObject.SetActiveRecursively(false);
        // Destroys the large popup emblem created by OnEmblem or emblum_null.
        G5_OneLobby.inst.DestroyObj(mPopupEmblem);
    }


    void RefreshCurPage()
    {
        for (int i = 0; i < EMB_PER_PAGE; ++i)
        {
            // Each slot's old emblem and new effect are destroyed before the rebuild, so only the
            // current page's objects exist.
            G5_OneLobby.inst.DestroyObj(mEmblem[i]);
            G5_OneLobby.inst.DestroyObj(mNewEff[i]);

            int id = m_nCurPage * EMB_PER_PAGE + i;

            // A level of -1 marks an emblem not yet obtained.
            int level = GlobalMyInfo.GetEmblemLevel(id);

            if (level != -1)
            {
                mEmblem[i] = G5_OneLobby.inst.CreateObj("UI_data/prefab/emblum/emblum_" + id + "_" + level, "G5_emblem_ui_static_emblem" + i);

                if ((mEmblem[i].GetComponent<UIButton>()) != null)
                {
                    mEmblem[i].GetComponent<UIButton>().scriptWithMethodToInvoke = G5_OneLobby.inst;
                    // The slot button invokes a method named OnEmblem plus the slot number on
                    // G5_OneLobby.
                    mEmblem[i].GetComponent<UIButton>().methodToInvoke = "OnEmblem" + i;
                }

                // The new effect is shown only once, because the flag is cleared right after
                // spawning it and a revisit finds it unset.
                if (GlobalMyInfo.GetIsEmblemNew(id))
                {
                    mNewEff[i] = G5_OneLobby.inst.CreateObj("UI_data/prefab/G5_emblum_new", "G5_emblem_ui_static_emblem" + i, new Vector3(1.1f, 1.1f, -0.3f));

                    GlobalMyInfo.ClearEmblemNew(id);
                }

            }
            else
            {
                // 아직 획득하지 못한 엠블럼.
                mEmblem[i] = G5_OneLobby.inst.CreateObj("UI_data/prefab/emblum/emblum_null", "G5_emblem_ui_static_emblem" + i);

                if ((mEmblem[i].GetComponent<UIButton>()) != null)
                {
                    mEmblem[i].GetComponent<UIButton>().scriptWithMethodToInvoke = G5_OneLobby.inst;
                    mEmblem[i].GetComponent<UIButton>().methodToInvoke = "emblum_null" + i;
                }
            }

            //엠블럼 대쉬 - 이름 표기
            string str = StringMgr.GetName(id);
            mEmblemName[i].Text = str;
        }

        //페이지 표기
        GameObject.Find("G5_emblem_ui_sta_page_num").GetComponent<SpriteText>().Text = string.Format("{0}", m_nCurPage + 1);

        Loading_Img.OffAll(27);
    }
}
