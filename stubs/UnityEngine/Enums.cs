// Stand-in for the Unity engine's enums and attributes that the game names (KeyCode, RuntimePlatform,
// TouchPhase, SystemLanguage, the Unity 3 iOS enums, ExecuteInEditMode, AddComponentMenu), and the
// UnityEngine.Assertions namespace that one file imports. Own code, written from the game's calls.
using System;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Escape, C, D, F, G, H, J, L, Q, R, T, W, Y,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Keypad0, Keypad1, Keypad2, Keypad3, F1, F2, F3, F4, F5, F6, F7, F8, F9
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum SystemLanguage { Chinese, English, Japanese, Korean, Unknown }

    public enum iPhoneNetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaWiFiNetwork }

    public enum iPhoneMovieControlMode { Full, Minimal, CancelOnTouch, Hidden }

    public sealed class ExecuteInEditMode : Attribute
    {
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}

namespace UnityEngine.Assertions
{
    // The game imports this namespace and uses nothing from it.
    internal static class Unused
    {
    }
}
