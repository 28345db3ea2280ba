/*
 * Draws a yellow debug rectangle in the Scene view every frame, with its corners offset from the
 * G5_Script object by 1.5-unit cells. Start sizes it once to one cell.
 */
using UnityEngine;

public class DrawTest : MonoBehaviour
{
    Rect m_pos;
    float m_SizeX = 1.5f, m_SizeY = 1.5f;
    Vector3[] v;
	// Use this for initialization
    void Start()
    {
        v = new Vector3[] { new Vector3(), new Vector3(), new Vector3(), new Vector3() };
        SetPos_ByIndex(1, 1);
    }

    // 2D로 인덱스값을 넣어서 하나의 돌을 찾음.
    public void SetPos_ByIndex(int _Width, int _Height)
    {
        GameObject _OneObject = GameObject.Find("G5_Script");
        if (_OneObject)
        {
            // If G5_Script is not found, the corners keep their previous values and the offsets
            // below are applied on top of them.
            for (int i = 0; i < v.Length; ++i)
            {
                v[i] = _OneObject.transform.position;
                v[i].x += m_SizeX / 2;
                v[i].y += m_SizeY / 2;
                v[i].z += 5;
            }
        }

        // Example: _Width 2 puts corner 1 3.0 units left of corner 0. Corner 3 takes corner 1's x
        // and corner 2's y, which closes the box.
        v[1].x -= (_Width * m_SizeX);
        v[2].y -= (_Height * m_SizeY);
        v[3].x = v[1].x;
        v[3].y = v[2].y;
    }
	
	// Update is called once per frame
	void Update ()
    {
        Color _Color = Color.yellow;

        Debug.DrawLine(v[0], v[1], _Color);
        Debug.DrawLine(v[0], v[2], _Color);
        Debug.DrawLine(v[1], v[3], _Color);
        Debug.DrawLine(v[2], v[3], _Color);
	}
}
