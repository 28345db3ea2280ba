/*
 * Loads the scene named by m_ID when the AfterDelay timer fires, asynchronously if m_LoadAsync is
 * set.
 */
using UnityEngine;

class ChangeScene : AfterDelay
{
    public bool m_LoadAsync = false;
    protected override void execute()
    {
        if(m_LoadAsync)
        {
            Application.LoadLevelAsync(m_ID);
        }
        else
        {
            Application.LoadLevel(m_ID);
        }
    }
}
