/*
 * Turns GameObjects in m_objTargets on or off by index, together with all their descendants;
 * indices outside the array are logged and ignored, and empty slots are skipped.
 */
using UnityEngine;

public class TpAniVisible : MonoBehaviour {
	public GameObject[]		m_objTargets;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void	TpAniVisible_On( int nTarget )
	{
		if( nTarget < 0 || nTarget >= m_objTargets.Length )
		{
			DebugMessageMgr.Log("ERROR :: TpAniVisible_On ");	
			return;	
		}
		
		if( m_objTargets[nTarget] != null )
		{
			// Activates the object and every child below it.
			m_objTargets[nTarget].SetActiveRecursively(true);
		}
	}
	
	public void	TpAniVisible_Off( int nTarget )
	{
		if( nTarget < 0 || nTarget >= m_objTargets.Length )
		{
			DebugMessageMgr.Log("ERROR :: TpAniVisible_On ");	
			return;	
		}
		
		if( m_objTargets[nTarget] != null )
		{
			m_objTargets[nTarget].SetActiveRecursively(false);
		}
	}
}
