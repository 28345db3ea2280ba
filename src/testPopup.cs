using UnityEngine;

public class testPopup : MonoBehaviour
{
    public int _Index = 0;
    float WaitingTime = 0;
    public float FlipTime = 5.0f;
	// Use this for initialization
	void Start ()
    {
        WaitingTime = FlipTime;
	}

    void ShowPopup()
    {
        // Shows a popup with a rising index each FlipTime seconds.
        GlobalPopup.Popup_test(_Index++);
    }

    // Update is called once per frame
	void Update ()
    {
        WaitingTime -= Time.deltaTime;

        if(WaitingTime < 0.0f)
        {
            // Resets to the full interval; any overshoot past zero is dropped.
            WaitingTime = FlipTime;
            ShowPopup();
        }
	}
}
