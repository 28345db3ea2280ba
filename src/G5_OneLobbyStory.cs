/*
 * Plays the adventure story as seven pages, one visible at a time, then loads the STAGE lobby.
 * Start finds the pages and the button switch object by name, mutes the story audio to match the
 * BGM setting, and opens page 0. The next button advances m_CurrentPage, and pressing it on the
 * last page or calling Skip loads the stage lobby.
 */
using UnityEngine;

public class G5_OneLobbyStory : G5_OneLobbyBase
{
    private const int cPageCount = 7;
    private int m_CurrentPage = 0;
    private GameObject[] mPages = new GameObject[cPageCount];
    private GameObject mButtonSwitch = new GameObject();


    public override void Start()
    {
        //find em
        for (int i = 0; i < cPageCount; i++)
        {
            mPages[i] = GameObject.Find("ad_story_scene_"+ i);
        }
        mButtonSwitch = GameObject.Find("parent");

        if (GlobalMyInfo.mBgmOn)
        {
            GameObject.Find("ad_story").audio.mute = false;
        }
        if (!GlobalMyInfo.mBgmOn)
        {
            GameObject.Find("ad_story").audio.mute = true;
        }

        CloseAll();
        OpenPage(0);
    }
	
    public override void Update() { }


    public override void Clear()
    {
        G5_OneLobby.inst.DestroyObj(mButtonSwitch);

        for (int i = 0; i < cPageCount; i++)
        {
            G5_OneLobby.inst.DestroyObj(mPages[i]);
        }
        // After Clear, mPages is null, so CloseAll and OpenPage cannot run again.
        mPages = null;
    }

    public void CloseAll()
    {
        foreach (GameObject page in mPages)
            page.SetActiveRecursively(false);
    }

    public void OpenPage(int _pageNum)
    {
        mPages[_pageNum].SetActiveRecursively(true);
    }

    public void G5_ad_story_ui_bt_next()
    {
        // Page 6 is the last of cPageCount pages; the next press from there leaves the story.
        if (m_CurrentPage == 6)
        {
            CloseAll();
            Loading_Img.On(new SetCurSceneAfterLoading(G5_OneLobby.inst.SetCurScene), G5_OneLobby.E_LOBBY_TYPE.STAGE);
        }
        else
        {
            CloseAll();
            OpenPage(++m_CurrentPage);
            // Each page change calls TurnOff on the button switch object.
            mButtonSwitch.GetComponent<Object_TurnOff_On>().TurnOff();
        }
    }

    public void Skip()
    {
        for (int i = m_CurrentPage + 1; i < 7; i++)
        {
            OpenPage(m_CurrentPage);
        }
        CloseAll();
        Loading_Img.On(new SetCurSceneAfterLoading(G5_OneLobby.inst.SetCurScene), G5_OneLobby.E_LOBBY_TYPE.STAGE);
    }
}
