using UnityEngine;
using System.Collections.Generic;

//현재 단말기에 맞는 카메라 크기 설정
//예) 아이폰용 이미지를 아이폰4S에 맞는 크기로
public class CameraSizeByState : MonoBehaviour {
	static Dictionary<string, int> al;
	
	public float	m_iPhone = 6;
	public float	m_iPad = 7;
	
	/// <summary>
	/// Only an exact "iPhone" or "iPad" model changes the size. Any other model keeps the camera's
	/// scene value.
	/// </summary>
	void Start () {
		
		string _decide = "Pc";
		
		_decide = iPhoneSettings.model;
		
		Camera _camera = gameObject.GetComponent<Camera>();
		
		switch (_decide)
		{
		case "iPhone" :
			_camera.orthographicSize = m_iPhone;
			break;
		case "iPad" :
			_camera.orthographicSize = m_iPad;
			break;	
		}
	}
}
