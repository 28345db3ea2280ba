/*
 * Plays an animation when the AfterDelay timer or a click fires, by cross-fading to the clip named
 * in m_ID. An empty m_ID does nothing, and the By* methods can also be called directly.
 */
using UnityEngine;

public class ChangeAnimation : AfterDelay
{
	// Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }

    protected override void execute()
    {
        if (m_ID.Equals(string.Empty))
        {
            return;            
        }

        ByName(m_ID);
    }

    public void ByClip(AnimationClip _Clip)
    {
        animation.CrossFade(_Clip.name);
    }

    public void ByName(string str)
    {
        animation.CrossFade(str);
    }

    public void ByIndex(int _index)
    {
        int i = 0;
        // Counts states in the Animation's enumeration order, so an index past the last state
        // plays nothing.
        foreach(AnimationState state in animation)
        {
            if (i == _index)
            {
                gameObject.animation.CrossFade(state.clip.name);
                break;
            }
            ++i;
        }
    }
}
