/*
 * Button that loads the scene named in m_NextScene when it is clicked; an empty name does nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ChangeSceneButton : Button 
{
	public string	m_NextScene;

	
	public override void	OnClick()
	{
		if( m_NextScene.Length != 0 )
		{
			Application.LoadLevel(m_NextScene);
		}
	}
}
