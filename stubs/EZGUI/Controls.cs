// Stand-in for EZ GUI's controls (AutoSpriteControlBase, UIButton, UIListButton, UIBtnChangePanel,
// UIStateToggleBtn, UIRadioBtn, UIProgressBar) and panels (UIPanelBase, UIPanel, UIPanelManager).
// A click on an enabled control calls methodToInvoke on scriptWithMethodToInvoke by name, as
// MonoBehaviour.Invoke does. The missing prefabs set those two for the scene's buttons, and the game
// names its handlers like the buttons, so a control without methodToInvoke calls the method named like
// its GameObject, on scriptWithMethodToInvoke or else on the scene's script that has it; one whose
// methodToInvoke the game set without its script (which the prefab's own setting or
// G5_OneLobby.SetInvoke would have given) calls it on the scene's script that has it.
// Own code, written from the game's calls.
using UnityEngine;

public interface IUIObject
{
    GameObject gameObject { get; }
}

public interface IUIListObject : IUIObject
{
    int Index { get; }
}

public abstract class AutoSpriteControlBase : AutoSpriteBase, IUIObject
{
    bool m_controlIsEnabled = true;

    public bool controlIsEnabled { get { return m_controlIsEnabled; } set { m_controlIsEnabled = value; } }

    internal virtual MonoBehaviour Script { get { return null; } }
    internal virtual string Method { get { return null; } }

    // The host's click (the Player's "press"): on the control the object holds, or on a button that
    // the missing prefab would have held, which calls the method named like its object (a clone's
    // like its prefab).
    public static void Click(GameObject target)
    {
        AutoSpriteControlBase control = (AutoSpriteControlBase)target.Existing(typeof(AutoSpriteControlBase));
        if (control == null) control = target.GetComponent<UIButton>();
        control.OnClick();
    }

    internal virtual void OnClick()
    {
        if (!controlIsEnabled) return;
        MonoBehaviour script = Script;
        string method = Method;
        if (string.IsNullOrEmpty(method)) method = gameObject.name.Replace("(Clone)", "");
        if (script == null || !script.HasMethod(method, 0)) script = GameObject.FindScript(method, 0);
        if (script != null) script.Invoke(method, 0f);
    }
}

public class UIButton : AutoSpriteControlBase
{
    public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }

    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";
    internal CONTROL_STATE state;

    internal override MonoBehaviour Script { get { return scriptWithMethodToInvoke; } }
    internal override string Method { get { return methodToInvoke; } }

    public void SetControlState(CONTROL_STATE s) { state = s; }
}

// A button that is an item of a UIScrollList: a click selects it in its list.
public class UIListButton : UIButton, IUIListObject
{
    internal UIScrollList list;
    internal int index;

    public int Index { get { return index; } }

    internal override void OnClick()
    {
        if (controlIsEnabled && list != null) list.SelectedItem = this;
        base.OnClick();
    }
}

public class UIBtnChangePanel : UIButton
{
}

public class UIStateToggleBtn : AutoSpriteControlBase
{
    public MonoBehaviour scriptWithMethodToInvoke;
    internal int state, stateCount = 2;

    internal override MonoBehaviour Script { get { return scriptWithMethodToInvoke; } }

    // Moves to the next state (the game's handlers call it themselves).
    public int ToggleState()
    {
        state = (state + 1) % stateCount;
        return state;
    }
}

public class UIRadioBtn : AutoSpriteControlBase
{
    public MonoBehaviour scriptWithMethodToInvoke;
    bool m_value;

    internal override MonoBehaviour Script { get { return scriptWithMethodToInvoke; } }

    public bool Value { get { return m_value; } set { m_value = value; } }

    internal override void OnClick()
    {
        if (controlIsEnabled) Value = true;
        base.OnClick();
    }
}

public class UIProgressBar : AutoSpriteControlBase
{
    float m_value;

    public float Value { get { return m_value; } set { m_value = value; } }
}

public class UIPanelBase : MonoBehaviour
{
    internal string lastTransition;

    public void StartTransition(string transName) { lastTransition = transName; }
}

public class UIPanel : UIPanelBase
{
}

public class UIPanelManager : MonoBehaviour
{
    public enum MENU_DIRECTION { Auto, Forwards, Backwards, None }

    internal MENU_DIRECTION lastDismiss = MENU_DIRECTION.None;

    public void Dismiss(MENU_DIRECTION move) { lastDismiss = move; }
}
