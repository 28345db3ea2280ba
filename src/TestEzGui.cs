using UnityEngine;

public class TestEzGui : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        GameObject.Find("G5_main_1").GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
