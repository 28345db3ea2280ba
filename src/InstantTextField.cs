/*
 * Immediate-mode text field laid out in a 480x320 virtual space that is scaled to the screen; on
 * each GUI event it copies the edited text into a SpriteText, and after a change it strips line
 * breaks from Text.
 */
using UnityEngine;

public class InstantTextField : MonoBehaviour {
	
	public Rect		TextRect;
	public string	Text;
	public int		MaxLengh;
	public SpriteText TextControl;
	public GUIStyle	Style;
	public bool		EdgeMode;
		
	void OnGUI()
	{
		
		// On a 960x640 screen each layout unit becomes 2 pixels.
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3(Screen.width/480.0f, Screen.height/320.0f, 1.0f));
		string sOld = Text;
		
		if (EdgeMode) {
			// EdgeMode uses the default style and no length limit.
			Text = TextControl.Text = GUI.TextField(TextRect, Text);
		} else {
			Text = TextControl.Text = GUI.TextField(TextRect, Text, MaxLengh, Style);
		}
		if (sOld != Text)
			Text = Text.Replace("\n", string.Empty).Replace("\r", string.Empty);
	}
}
