/*
 * Wraps Unity's Input into checks for a single-touch press and hold of the primary button, its
 * release, and a two-finger touch.
 */
using UnityEngine;

public static class InputMgr
{
	public static bool GetDown_L()
	{
		bool lIsInput = false;
		
		if( Input.GetMouseButtonDown(0) && Input.touchCount== 1)
		{
			lIsInput = true;	
		}

		return lIsInput;
	}

	public static bool Get_L()
	{
		bool lIsInput = false;
		
		if( Input.GetMouseButton(0) && Input.touchCount == 1 )
		{
			lIsInput = true;	
		}

		return lIsInput;
	}

	/// <summary>
	/// Release ignores the touch count.
	/// </summary>
	public static bool GetUp_L()
	{
		return Input.GetMouseButtonUp(0);
	}


	public static bool IsTwoFinger()
	{
		return (Input.touchCount == 2);
	}

}
