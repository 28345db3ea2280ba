/*
 * Places new instances of preloaded prefabs and mutes their audio when sound is off. Each push
 * reads the cached prefab from the PreLoadMgr singleton, takes its stored position as an offset,
 * then gets a fresh instance from GetData and positions it. The two push overloads add that offset
 * to the origin set by Initialize. push_ByPos and push_ByIndex place the instance at a given point
 * instead, keeping only the prefab's z.
 */
using UnityEngine;

public class InstantPrefabMgr 
{
	private Vector3 m_vInitialzie_Pos;

	public InstantPrefabMgr()
	{

	}

	public void Initialize( Vector3 _vInitialzie_Pos )
	{
		m_vInitialzie_Pos = _vInitialzie_Pos;
	}

	public GameObject push( string _ID )
	{
		
		GameObject pObj = ST<PreLoadMgr>.inst().FindData(_ID);
		
		if (pObj == null)
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR(" What??? [ " + _ID + " ] is not Found");
			return null;
		}
		
		// If FindData returned null the error is reported and null is returned before this line.
		Vector3 _BonuOffsetPos = pObj.transform.position;
		
		pObj = ST<PreLoadMgr>.inst().GetData(_ID);

		// Example: origin (1, 2, 0) and a prefab stored at (0, 0, -5) give (1, 2, -5).
		pObj.transform.position = m_vInitialzie_Pos + _BonuOffsetPos;
		
		if( pObj.audio )
		{
			pObj.audio.mute = (GlobalMyInfo.mSoundOn) ? false : true;
		}

		return pObj;
	}


	public GameObject push( string _ID , Transform _parent )
	{

		GameObject pObj = ST<PreLoadMgr>.inst().FindData(_ID);
		
		if (pObj == null)
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR(" What??? [ " + _ID + " ] is not Found");
			return null;
		}
		
		Vector3 _BonuOffsetPos = pObj.transform.position;
		
		pObj = ST<PreLoadMgr>.inst().GetData(_ID);

		pObj.transform.parent = _parent;
		
		pObj.transform.position = m_vInitialzie_Pos + _BonuOffsetPos;
		
		if( pObj.audio )
		{
			pObj.audio.mute = (GlobalMyInfo.mSoundOn) ? false : true;
		}
		
		return pObj;
	}


	public GameObject push_ByPos( string _ID , Vector3 _Pos , bool _IsMute)
	{
		GameObject pObj = ST<PreLoadMgr>.inst().FindData(_ID);
		
		if (pObj == null)
		{
			ST<G5_NetMgr>.inst().SendNOTIFY_CLIENT_ERROR(" What??? [ " + _ID + " ] is not Found");
			return null;
		}
		
		Vector3 _BonuOffsetPos = pObj.transform.position;

		pObj = ST<PreLoadMgr>.inst().GetData(_ID);

		pObj.transform.position = Vector3.zero;

		_Pos.z = _BonuOffsetPos.z;				

		// GetData spawns with identity rotation and no parent, so this Translate from zero lands
		// exactly on _Pos; for example, (3, 4, 9) with a stored z of -5 gives (3, 4, -5).
		pObj.transform.Translate( _Pos );

		if( pObj.audio )
		{
			pObj.audio.mute = (GlobalMyInfo.mSoundOn) ? false : true;
		}
		
		// The flag can only force muting; it never unmutes.
		if( _IsMute && pObj.audio ) 
		{
			pObj.audio.mute = true;
		}
			
		return pObj;
	}


	public GameObject push_ByIndex( string _ID , POINT _index )
	{
		G5_IPos _G5_IPos = new G5_IPos();
		_G5_IPos.SetIndex( _index );

		return push_ByPos( _ID , _G5_IPos.Pos , false );		
	}
}
