/*
 * Unity component, listed in the Add Component menu under an animation path, exposing a ByClip
 * method that accepts an AnimationClip.
 */
using UnityEngine;

[AddComponentMenu("Google/Animation/Change Animation_forAniView")]
public class ChangeAnimation_forAniView : MonoBehaviour {
    public ChangeAnimation_forAniView()
    {
        
    }

    public void ByClip( AnimationClip _Clip )
    {

    }
}
