/*
 * Plays the nonstop story intro. Start shows the princess name and mutes or unmutes the story
 * sound to match the music setting. Each next press advances m_CurrentPage and cross-fades to that
 * page's animation. After the last page, or on Skip, a loading screen switches to the nonstop
 * waiting lobby.
 */
using UnityEngine;

public class G5_OneLobbyDungeonStory : G5_OneLobbyBase
{
    /// <summary>
    /// Pages run from 1 to 5; pressing next on page 5 leaves the story.
    /// </summary>
    private const int cMaxPageCount = 5;

    private GameObject m_StoryObj;
    private int m_CurrentPage = 1;

    SpriteText m_SprPrincessName = new SpriteText();

    GameObject mButtonSwitch = new GameObject(); 


    public override void Start()
    {
        m_StoryObj = GameObject.Find("non_story");
        m_SprPrincessName = GameObject.Find("G5_non_story_ui_txt_name").GetComponent<SpriteText>();
        m_SprPrincessName.Text = GlobalMyInfo.m_PrincessName; //이름을 표시해 주고..

        mButtonSwitch =  GameObject.Find("parent");

        if ( GlobalMyInfo.mBgmOn )
        GameObject.Find("non_story_sound").audio.mute = false;

        if (!GlobalMyInfo.mBgmOn)
            GameObject.Find("non_story_sound").audio.mute = true;
    }

    public override void Update()
    {
    }

    public override void Clear()
    {
        G5_OneLobby.inst.DestroyObj( m_StoryObj );
        m_SprPrincessName = null;

        G5_OneLobby.inst.DestroyObj(mButtonSwitch);


    }


    public void G5_non_story_ui_bt_next0()
    {
        // The princess name label is hidden on the first press, when leaving page 1.
        if ( m_CurrentPage == 1 )
        {
            if (m_SprPrincessName.gameObject.active)
                m_SprPrincessName.gameObject.SetActiveRecursively(false);
        }

        if (m_CurrentPage >= cMaxPageCount)
        {
            Loading_Img.On(
            new SetCurSceneAfterLoading(G5_OneLobby.inst.SetCurScene), G5_OneLobby.E_LOBBY_TYPE.WATING_NonStop);
        }
        else
        {   //다음 페이지
            // Page 2 plays "non_story_scene_2". The button switch object is turned off at each
            // advance.
            ++m_CurrentPage;
            m_StoryObj.animation.CrossFade("non_story_scene_" + m_CurrentPage);


            mButtonSwitch.GetComponent<Object_TurnOff_On>().TurnOff();




        }
    }

    public void Skip()
    {
        Loading_Img.On(
                       new SetCurSceneAfterLoading(G5_OneLobby.inst.SetCurScene), G5_OneLobby.E_LOBBY_TYPE.WATING_NonStop);
    }
}
