/*
 * Steps through twelve guide images with one visible at a time, and tells G5_GuideMgr which page
 * is showing after each change. CloseAll fills mPages by finding every page, so it must run before
 * any navigation; Start calls it and then opens page 0.
 */
using UnityEngine;

public class G5_OneLobbyGuide : G5_OneLobbyBase
{
    const int PageCount = 12;
    GameObject[] mPages = new GameObject[PageCount];
    /// <summary>
    /// CloseAll resets this to 0 before any page is used.
    /// </summary>
    int mCurPage = 1;

    public override void Start()
    {
        CloseAll();
        Open(0);
    }

    public override void Update()
    {
    }

    public void G5_guide_ui_bt_next()
    {
        // G5_guide_ui_bt_next wraps from the last page to 0 like bt_up, and calls Refresh_UI.
        mPages[mCurPage].gameObject.SetActiveRecursively(false);
        if ((++mCurPage) == PageCount)
            mCurPage = 0;
        
        mPages[mCurPage].gameObject.SetActiveRecursively(true);

        Refresh_UI();
    }

    public void G5_guide_ui_bt_up()
    { 
        mPages[mCurPage].gameObject.SetActiveRecursively(false);
        if ((++mCurPage) == PageCount)
            mCurPage = 0;
        mPages[mCurPage].gameObject.SetActiveRecursively(true);

        Refresh_UI();
    }

    public void G5_guide_ui_bt_down()
    {
        mPages[mCurPage].gameObject.SetActiveRecursively(false);
        // From page 0 this wraps to the last page, 11.
        if ((--mCurPage) < 0 )
            mCurPage = PageCount-1;
        
        mPages[mCurPage].gameObject.SetActiveRecursively(true);

        Refresh_UI();
    }

    void Refresh_UI()
    {
        ST<G5_GuideMgr>.inst().Refresh_UI(mCurPage);
    }

    // 모든 페이지 닫기
    public void CloseAll()
    {
        // 로비에서 호출한 가이드는 다 끌때 가이드 된 상황 이여서 강제로 켜줘야함
        // 랭크업 가이드로 인해서 서버에서 로비로 이동 못시킬수 있으니 방어
        ST<G5_GuideMgr>.inst().m_GuideParent.SetActiveRecursively(true);


        mCurPage = 0;
        for (int i = 0; i < PageCount; ++i)
        {
            mPages[i] = GameObject.Find("G5_guide_ui_img" + i);
            mPages[i].gameObject.SetActiveRecursively(false);
        }

        ST<G5_GuideMgr>.inst().m_btnNext.gameObject.SetActiveRecursively(false);
        ST<G5_GuideMgr>.inst().m_btnEnd.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Shows the page without changing mCurPage; Start passes 0, which matches the value CloseAll
    /// set.
    /// </summary>
    public void Open(int _Page)
    {
        mPages[_Page].gameObject.SetActiveRecursively(true);

        Refresh_UI();
    }
}
