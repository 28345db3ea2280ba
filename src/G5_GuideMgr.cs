// ///////////////////////////////////////////////////////////////////////////////////////////////////////
// 메인로비

// GUIDE
public class G5_GuideMgr
{
    /// <summary>
    /// Root of the instantiated guide panel. It stays null if the lookup after instantiation fails,
    /// and ShowGuide and BasicGuidePanelOpen then do nothing.
    /// </summary>
    public UnityEngine.GameObject	m_GuideParent;
    /// <summary>
    /// One page image per index, found by the names "G5_guide_ui_img0" through "G5_guide_ui_img11".
    /// The page index set by ShowGuide or the next button selects which entry is activated.
    /// </summary>
    public UnityEngine.GameObject[]	m_GuideChilds = null;

    public UIButton		m_btnPrev, m_btnNext, m_btnEnd, m_btnLeft, m_btnRight;
    public SpriteText	m_txtPage;
    public SpriteText[] m_Description = null;
    /// <summary>
    /// Number of page images looked up and hidden. Refresh_UI separately uses 12 as the page total,
    /// so the two must stay equal for the page label to match the images.
    /// </summary>
    public int nChildsCount = 12;
    /// <summary>
    /// Page shown now. ShowGuide sets it and G5_guide_ui_bt_next advances it, so a next click
    /// continues from whichever guide was opened last.
    /// </summary>
    int nCurrentIndex = 0;

    // GUIDE
    public G5_GuideMgr()
    {
        // The prefab must be instantiated before the Find calls below, which locate its parts by
        // object name.
        G5_OneLobby.inst.CreateObj_KeepPos("UI_data/prefab/G5_panel/", "G5_guide", "UIpanalmgr");

        // If the panel is not found, the constructor returns early and leaves the children,
        // buttons and descriptions null.
        m_GuideParent = UnityEngine.GameObject.Find("G5_guide");
        if( m_GuideParent == null )
            return;
        m_GuideChilds = new UnityEngine.GameObject[nChildsCount];
        for (int i = 0; i < nChildsCount; i++)
        {
            // Each child is looked up separately, and an entry is null if its name is absent.
            // ChildsGuideOff and ShowGuide expect all twelve to have been found.
            m_GuideChilds[i]	= UnityEngine.GameObject.Find("G5_guide_ui_img" + i );
        }

        m_btnPrev	= UnityEngine.GameObject.Find("G5_guide_ui_bt_prevScene").GetComponent<UIButton >();
        m_btnNext	= UnityEngine.GameObject.Find("G5_guide_ui_bt_next").GetComponent<UIButton>();
        m_btnEnd	= UnityEngine.GameObject.Find("G5_guide_ui_bt_end").GetComponent<UIButton>();
        m_btnLeft	= UnityEngine.GameObject.Find("G5_guide_ui_bt_down").GetComponent<UIButton>();
        m_btnRight	= UnityEngine.GameObject.Find("G5_guide_ui_bt_up").GetComponent<UIButton>();
        m_txtPage	= UnityEngine.GameObject.Find("G5_guide_ui_sta_page_num").GetComponent<SpriteText >();

        // 설명
        m_Description	= new SpriteText[3];
        // These are three text slots indexed by eDescContents. Refresh_UI fills left with a page's
        // name string and right with its description, or fills only center with the name on the
        // last pages.
        for (int i = 0; i < 3; i++)
        {
            m_Description[i]	= new SpriteText();
            m_Description[i]	= UnityEngine.GameObject.Find("G5_guide_ui_txt_"+i).GetComponent<SpriteText>();
        }

        // GameObject.Find only returns active objects, so the panel is hidden only after every
        // lookup. The guide stays invisible until ShowGuide opens it.
        m_GuideParent.SetActiveRecursively(false);
    }
	
    // 설명부분 패널
    enum eDescContents
    {
        /// <summary>
        /// The values match the m_Description indices. Max (3) is the loop bound Refresh_UI uses to
        /// hide all slots.
        /// </summary>
        Left            = 0,
        Right           = 1,
        Center           = 2,
        Max,
    };

    // 가이드
    public void Close()
    {
        // Hides the whole panel, including page images and buttons. The next handler calls this
        // before reopening the panel on the following page.
        m_GuideParent.SetActiveRecursively(false);
    }	

    /// <summary>
    /// Hides every page image so that exactly one can be shown afterwards. BasicGuidePanelOpen
    /// calls it on each open.
    /// </summary>
    public void ChildsGuideOff()
    {
        
        for (int i = 0; i < nChildsCount; i++)
        {
            m_GuideChilds[i].gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// 해당 가이드 열기
    /// </summary>
    public bool ShowGuide(GuideData.GuideType _eGuideType)
    {
        // Without the panel nothing can be shown, so the call reports failure.
        if (m_GuideParent == null)
            return false;
        

        // Values outside 0..20 are reported to the server as a client error and rejected. In-range
        // values that have no case below reach the default branch and are rejected there too.
        if ((int)_eGuideType < 0 || (int)_eGuideType >= 21)
        {
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("No Exist GuideType...");
            return false;
        }  

        // Each case opens the panel on a fixed page and shows that page image. It then shows Next,
        // for First_Guide and JOYPOT_USE, which lead on to the following page, or End for every
        // other guide.
        switch (_eGuideType)
        {
            case GuideData.GuideType.First_Guide:
                nCurrentIndex = 0;
                BasicGuidePanelOpen(nCurrentIndex);

                m_GuideChilds[0].gameObject.SetActiveRecursively (true);

                m_btnNext.gameObject.SetActiveRecursively(true);
                
                break;

            case GuideData.GuideType.BASIC_CONTROL:
                nCurrentIndex = 1;

                BasicGuidePanelOpen(nCurrentIndex);

                m_GuideChilds[1].gameObject.SetActiveRecursively (true);
                m_btnEnd.gameObject.SetActiveRecursively(true);
                
                 break;
            case GuideData.GuideType.BOMB_USE1:
                 nCurrentIndex = 2;

                 BasicGuidePanelOpen(nCurrentIndex);

                m_GuideChilds[2].gameObject.SetActiveRecursively (true);
                m_btnEnd.gameObject.SetActiveRecursively(true);
                
                 break;

            case GuideData.GuideType.DOUBLEBOARD_USE:
                nCurrentIndex = 3;

                BasicGuidePanelOpen(nCurrentIndex);

                m_GuideChilds[3].gameObject.SetActiveRecursively (true);
                m_btnEnd.gameObject.SetActiveRecursively(true);
                
                break;

            // TRIPLEBOARD_USE opens the same page 3 and image as DOUBLEBOARD_USE.
            case GuideData.GuideType.TRIPLEBOARD_USE:
                nCurrentIndex = 3;

                BasicGuidePanelOpen(nCurrentIndex);

                m_GuideChilds[3].gameObject.SetActiveRecursively (true);
                m_btnEnd.gameObject.SetActiveRecursively(true);
                
                break;

            case GuideData.GuideType.CHAIN_USE:
                nCurrentIndex = 4;

                BasicGuidePanelOpen(nCurrentIndex);

                m_GuideChilds[4].gameObject.SetActiveRecursively (true);
                m_btnEnd.gameObject.SetActiveRecursively(true);
                 
                break;

            case GuideData.GuideType.LIGHTNING_USE:
                nCurrentIndex = 5;

                BasicGuidePanelOpen(nCurrentIndex);

                m_GuideChilds[5].gameObject.SetActiveRecursively (true);
                m_btnEnd.gameObject.SetActiveRecursively(true);
                
                break;

            case GuideData.GuideType.ICE_USE:
                nCurrentIndex = 6;

                BasicGuidePanelOpen(nCurrentIndex);

                m_GuideChilds[6].gameObject.SetActiveRecursively (true);
                m_btnEnd.gameObject.SetActiveRecursively(true);
                
                break;

            case GuideData.GuideType.FIRE_USE:
                nCurrentIndex = 7;

                BasicGuidePanelOpen(nCurrentIndex);

                m_GuideChilds[7].gameObject.SetActiveRecursively (true);
                m_btnEnd.gameObject.SetActiveRecursively(true);
                       
                break;

            case GuideData.GuideType.COMBO_USE:
                nCurrentIndex = 8;

                BasicGuidePanelOpen(nCurrentIndex);

                m_GuideChilds[8].gameObject.SetActiveRecursively (true);
                m_btnEnd.gameObject.SetActiveRecursively(true);
                
                break;

            case GuideData.GuideType.ITEM_MIX_USE:
                nCurrentIndex = 9;

                BasicGuidePanelOpen(nCurrentIndex);

                m_GuideChilds[9].gameObject.SetActiveRecursively (true);
                m_btnEnd.gameObject.SetActiveRecursively(true);
                
                break;

            // Page 10 shows Next. Clicking it moves to page 11, which Refresh_UI treats as a last
            // page and fills only the center text.
            case GuideData.GuideType.JOYPOT_USE:
                nCurrentIndex = 10;

                BasicGuidePanelOpen(nCurrentIndex);

                m_GuideChilds[10].gameObject.SetActiveRecursively (true);
                m_btnNext.gameObject.SetActiveRecursively(true);

                break;
            default:
                ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR("No Exist Guide!! Check parameter");
                return false;                
        }

        // BasicGuidePanelOpen already refreshed the texts with this same index. The image and
        // button activated in the case stay visible because Refresh_UI only touches the
        // description slots and the page label.
        Refresh_UI(nCurrentIndex);
        return true;
    }

    /// <summary>
    /// Resets the panel to a blank state: the panel is active, and every page image, button and the
    /// page label are hidden. It then fills the description texts for _page. Callers activate the
    /// page image and button they need after it returns.
    /// </summary>
    public void BasicGuidePanelOpen(int _page)
    {
        if (m_GuideParent == null)
            return;

		m_GuideParent.gameObject.SetActiveRecursively(true);

        ChildsGuideOff();

        m_btnPrev.gameObject.SetActiveRecursively(false);
        m_btnNext.gameObject.SetActiveRecursively(false);
        m_btnEnd.gameObject.SetActiveRecursively(false);
        m_btnLeft.gameObject.SetActiveRecursively(false);
        m_btnRight.gameObject.SetActiveRecursively(false);
        m_txtPage.gameObject.SetActiveRecursively(false);

        Refresh_UI(_page);
    }

    /// <summary>
    /// Handler for the next button: it closes the panel, steps to the following page and reopens it
    /// with End. For example, after First_Guide (page 0) a click shows page 1 with End. It relies
    /// on Next being offered only on pages 0 and 10, which keeps the index within the twelve
    /// images.
    /// </summary>
    public void G5_guide_ui_bt_next () 
    {
        Close();

        nCurrentIndex++;
        BasicGuidePanelOpen(nCurrentIndex);

        m_GuideChilds[ nCurrentIndex].gameObject.SetActiveRecursively (true);
        m_btnEnd.gameObject.SetActiveRecursively(true);
        
    }



    /// <summary>
    /// End button handler. It only hides the panel and leaves nCurrentIndex unchanged.
    /// </summary>
    public void G5_guide_ui_bt_end()
    {
        Close();
    }

    /// <summary>
    /// Hides all three description slots first, so only the layout chosen below is visible, then
    /// sets the page label.
    /// </summary>
    public void Refresh_UI(int _CurPage)
    {
        for (int i = 0; i < (int)eDescContents.Max; i++)
        {
            m_Description[i].gameObject.SetActiveRecursively(false);
        }

        // String ids are consecutive per page: page 0 reads the base id and page 5 reads base + 5.
        // The same id supplies both the name and the description text.
        int GuideStringIndex	= 70000178 + _CurPage;

        // Pages from TypeCount - 1 = 11 onward use the single center slot with only the name
        // string, while pages 0..10 use the left name and right description. The label shows the
        // page + 1 over 12, so page 11 gives "12 / 12 ".
        int TypeCount = 12;
        // 설명
        if( _CurPage >= TypeCount-1 )
        {
            m_Description[(int)eDescContents.Center].Text	= StringMgr.GetName(GuideStringIndex);
            m_Description[(int)eDescContents.Center].gameObject.SetActiveRecursively(true);
        }
        else
        {
            m_Description[(int)eDescContents.Left].Text	= StringMgr.GetName(GuideStringIndex);
            m_Description[(int)eDescContents.Left].gameObject.SetActiveRecursively(true);

            m_Description[(int)eDescContents.Right].Text	= StringMgr.GetDesc(GuideStringIndex);
            m_Description[(int)eDescContents.Right].gameObject.SetActiveRecursively(true);
        }

        // 현재 페이지
        m_txtPage.Text = string.Format("{0} / {1} ", _CurPage + 1, TypeCount);
    }
}

//////   G5_GuideMgr
