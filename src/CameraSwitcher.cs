/*
 * Switches between the play and scroll cameras and carries the play UI panel along; all four
 * objects are looked up once at construction, so they must already exist then.
 */
using UnityEngine;

public class CameraSwitcher
{
    GameObject m_pG5_Play_Main_Camera;
    GameObject m_pG5_ScrollCamera;
    GameObject m_pUIpanalmgr_play;
    GameObject m_p0GUI;
    
    public CameraSwitcher()
    {
        m_pG5_Play_Main_Camera  = G5_OneLobby.inst.GetGameObj_byFind("G5_Play_Main_Camera");
        m_pG5_ScrollCamera      = G5_OneLobby.inst.GetGameObj_byFind("G5_ScrollCamera");
        m_pUIpanalmgr_play      = G5_OneLobby.inst.GetGameObj_byFind("UIpanalmgr_play");
        m_p0GUI                 = G5_OneLobby.inst.GetGameObj_byFind("0GUI");
    }

    public void OnPlayCamera(bool _bool)
    {
        // Reparenting first keeps the panel out of the recursive deactivation when the play camera
        // is switched off.
        m_pUIpanalmgr_play.transform.parent = m_p0GUI.transform;
        
        m_pG5_Play_Main_Camera.SetActiveRecursively(_bool);
        m_pG5_ScrollCamera.SetActiveRecursively(!_bool);

        if (_bool)
            m_pUIpanalmgr_play.transform.parent = m_pG5_Play_Main_Camera.transform;
    }
	
}
