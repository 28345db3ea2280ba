/*
 * When the delay fires, loads the m_ID resource, spawns it at the origin, moves it by this
 * object's position, and parents it to m_Parent if one is set.
 */
using UnityEngine;

class CreatePrefab : AfterDelay
{
    public GameObject m_Parent;

    protected override void execute()
    {
        Object _Object = Resources.Load(m_ID);
        GameObject _NewObject = (GameObject)Instantiate(_Object, new Vector3(0, 0, 0), Quaternion.identity);
        _NewObject.transform.Translate(this.transform.position);
        _NewObject.name = "MadeBy_CreatePreFab_Script";
        if (m_Parent != null)
        {
            _NewObject.transform.parent = m_Parent.transform;
        }
    }
}
