using UnityEngine;

/// <summary>
/// Runs execute() once, either after m_Delay scaled by m_Speed, or on a mouse press when that
/// option is set.
/// </summary>
public abstract class AfterDelay : MonoBehaviour
{
    public float m_Delay = -1.0f;
    public float m_Speed = 1.0f;
    protected float m_Current = 0.0f;
    protected bool m_DidIt = false;
    public string m_ID;
    public bool m_MouseClickToEvent = false;

	// Use this for initialization
	protected virtual void Start ()
    {
        // A null ID is reported to the server. Update still runs, so execute() can fire with a
        // null ID.
        if(m_ID == null)
        {
            // 마우스 이벤트가 있어서 ID를 비울 수는 없어짐
            string _ClassName = GetType().ToString();
            ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR(_ClassName + " ID is Null");
            return;
        }
	}

    // 컴포넌트가 Disable되면 다시 동작하지 않음.
    // object의 setActive값은 상관이 없음.
    public void ReStart()
    {
        m_Current = 0.0f;
        m_DidIt = false;
    }

    void UpdateForDelay()
    {
        // -1 disables the timer, so only a click can trigger.
        if(m_Delay == -1.0f)
        {
            return;
        }

        if(m_Current >= m_Delay)
        {
            execute();
            m_DidIt = true;
        }
        else
        {
            // m_Speed scales the time; 2 makes a 1-second delay finish in 0.5 seconds.
            m_Current += m_Speed * Time.deltaTime;
        }
    }

	// Update is called once per frame
    protected virtual void Update()
    {
        if(m_DidIt)
        {            
            return;
        }

        // The button is checked while held, not just on press, but m_DidIt stops repeated firing.
        if(m_MouseClickToEvent && Input.GetMouseButton(0))
        {
            execute();
            m_DidIt = true;
        }

        UpdateForDelay();
    }

    protected abstract void execute();
}
