using UnityEngine;

public class DrawCall : MonoBehaviour
{
    GameObject[] allObjects;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
