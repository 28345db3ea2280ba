using UnityEngine;

public class MovPlayer : MonoBehaviour {
    public bool m_IsLoop = true;
	public float m_Width = 300;
	public float m_Height = 200;
	public string m_FileName = "intro_v.mov";
    // Use this for initialization
    void Start()
    {
        // Plays the movie once when the object starts.
        iPhoneUtils.PlayMovie(m_FileName, Color.black);
    }
	
	// Update is called once per frame
	void Update () {
        // Mouse button 1 replays the movie in a mode where a touch cancels it.
        if (Input.GetMouseButtonUp(1))
        {
            iPhoneUtils.PlayMovie(m_FileName, Color.black, iPhoneMovieControlMode.CancelOnTouch);
        }
	}
}
