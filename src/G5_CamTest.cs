using UnityEngine;

/// <summary>
/// Empty Start and Update leave this component with no behaviour.
/// </summary>
public class G5_CamTest : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
