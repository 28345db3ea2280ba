/*
 * Holds small data types for blocks and effects: G5_Block pairs a GameObject with its
 * G5_Attribute_Block, Block_Comparer orders block objects by that attribute's height, and
 * CEffectData groups an effect's name, object and DestroyMySelf script.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class G5_Block
{
	public GameObject m_pObj;
	public G5_Attribute_Block m_pAttr;

	public G5_Block()
	{
	}
	public void Init()
	{
		m_pObj = null;
		m_pAttr = null;
	}
	public void Set(GameObject _pObj)
	{
		// Clearing first means an object without the attribute leaves both fields null, and
		// SetAnimation then does nothing.
		Init();

		G5_Attribute_Block _pAttr = _pObj.GetComponent<G5_Attribute_Block>();
		if ( _pAttr )
		{
			m_pObj = _pObj;
			m_pAttr = _pAttr;
		}
	}
	public void SetAnimation( string _ID )
	{
		if( m_pAttr )
			m_pAttr.SetAnimation( _ID );
	}

};

public class Block_Comparer : IComparer<GameObject>
{
	public int Compare( GameObject _1, GameObject _2 )
	{
		G5_Attribute_Block _Attr1 = _1.GetComponent<G5_Attribute_Block>();
		G5_Attribute_Block _Attr2 = _2.GetComponent<G5_Attribute_Block>();

		// Both objects must carry G5_Attribute_Block; lower m_Index.m_Height sorts first.
		int _Height1 = _Attr1.m_Index.m_Height;
		int _Height2 = _Attr2.m_Index.m_Height;

		if( _Height1 < _Height2 )
			return -1;

		return 1;
	}
};

#region < ParticleManager >

public class CEffectData
{
	public string strName;
	public GameObject gameObject;
	public DestroyMySelf script;
};
#endregion
