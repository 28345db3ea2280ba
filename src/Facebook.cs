/*
 * Drives a Facebook login through FacebookAndroid and Graph requests. Results come back through
 * ResultListener callbacks that fill shared static data and enqueue eEvent values. update drains
 * those events one per call and advances a connect timer. After a login event it requests the
 * user's own data and friend list. The Me result, or any failure, ends the wait and notifies
 * G5_OneLobby. If no result arrives before the timer runs out, it forces a reconnect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#region class definitions

/// <summary>
/// An id of 0 with an empty name marks an unfilled record; get_PictureUrl treats id 0 as having no
/// picture.
/// </summary>
public class PersonData
{
	public long id;
	public string name;

	public PersonData (){
		id = 0;
		name = string.Empty;
	} 
}

#endregion

public static class fbUtil
{
// -----------------------------------------------
// public
// -----------------------------------------------
	public enum eEvent
	{ None = 0
	, Receive_Login, Receive_Login_Failed, Receive_Logout
	, Receive_Me	,Receive_Me_Failed
	, Receive_User	, Receive_User_Failed 
	, Receive_Friend, Receive_Friend_Failed };

// -----------------------------------------------
// private
// -----------------------------------------------
	private const string strWWW	= "https://graph.facebook.com/";
	private const string PicToken = "/picture";
	/// <summary>
	/// Counted in seconds, because update subtracts Time.deltaTime from WaitingDelay.
	/// </summary>
	public const int  MAX_DELAY_TO_CONNECT_SUCCESS = 5;

	/// <summary>
	/// Each request replaces this field. An earlier request is still handled, because the delegate
	/// passed to graphRequest stays bound to its own listener instance.
	/// </summary>
	private static ResultListener	m_Listener	= null;

	private static string	AppID				= "YOUR_FACEBOOK_APP_ID";
	private static long		testMyFaceBookUID	= long.Parse ("100000000000001");

	public static PersonData		m_MyInfo			= new PersonData ();
	public static List< PersonData > m_Friends			= new List< PersonData >();

	public static bool				m_IsAutoConnect		= false;
	public static bool				IsWaiting			= false;
	public static float				WaitingDelay		= MAX_DELAY_TO_CONNECT_SUCCESS;

	/// <summary>
	/// Filled by addEvent from listener callbacks and read only by updateEvent, one event per
	/// update.
	/// </summary>
	private static Queue<eEvent> m_qEvents = new Queue<eEvent>();
	
	/// <summary>
	/// Replaces the friend list with 30 entries, ids 1 to 30, named facebook_1 to facebook_30.
	/// </summary>
	public static void __testAddFriends()
	{
		m_Friends.Clear();
		int count = 30;

		for (int i = 0; i < count; i++) {
			PersonData person = new PersonData ();
			person.id = i + 1;
			person.name = "facebook_" + person.id;

			m_Friends.Add (person);
		}
	}

	/// <summary>
	/// Clears stale events and starts the timeout before contacting Facebook. Only when no session
	/// is valid does it reset the friend and ranking data and call init.
	/// </summary>
	public static void login( bool _IsAuto )
	{
		GlobalMyInfo.TryLogin_OnUnityEditor = false;
		m_IsAutoConnect = _IsAuto;
		ClearEvents ();

		TurnOn_Waiting();

		bool bLogined = FacebookAndroid.isSessionValid();
		if (bLogined == false)
		{
			Friends.Clear ();
			RankMgr_Friends.Initialze ();
			FacebookAndroid.init (AppID);
		}

		FacebookListener.Listen();
		FacebookAndroid.login();
	}

	public static void logout()
	{
		ClearEvents ();
		FacebookListener.Listen();
		FacebookAndroid.logout();
	}

	// 로그인 된사람 정보 얻기.	
	public static void req_Me()
	{
		// The listener writes into the same PersonData object that m_MyInfo refers to, so
		// Receive_Me can read id and name straight from m_MyInfo.
		m_Listener = new ResultListener_me( ref m_MyInfo );

		Facebook.instance.graphRequest ("me",
			m_Listener.completionHandler);
	}

	public static void req_UserInfo( long _MemberNo, Fb_CallBackFunc _CallBack )
	{
		string strMemeberNo = string.Format("{0}", _MemberNo );
		
		ST<Util>.inst().Log("req_UserInfo strMemeber No : " + strMemeberNo );

		m_Listener = new ResultListener_user( _CallBack );

		Facebook.instance.graphRequest ( strMemeberNo, 
			m_Listener.completionHandler);
	}

	public static void req_FriendsInfo ()
	{
		ST<Util>.inst().Log("req_FriendsInfo");	

		// Cleared before the request, so the list is empty while the reply is pending.
		m_Friends.Clear();
		m_Listener = new ResultListener_friends( ref m_Friends );

		Facebook.instance.graphRequest ("me/friends",
			m_Listener.completionHandler);		
	}
	
	public static string get_PictureUrl( long _FaceBookUID )
	{
		// Zero yields an empty string; otherwise the graph base is followed by the id and
		// "/picture", so id 42 ends in "42/picture".
		if (_FaceBookUID == 0)
			return string.Empty;

		string strUID = string.Format ("{0}", _FaceBookUID ); 

		return strWWW + strUID + PicToken;
	}

	public static void WebView( string _url )
	{
		Application.OpenURL (_url);
	}
	
	public static void PostFeed()
	{
        Dictionary<string,string> param = new Dictionary<string, string>();
        param.Add( "link", "http://prime31.com" );
        param.Add( "picture", "http://prime31.com/assets/images/prime31logo.png" );
        param.Add( "name", "Name of the link" );
        param.Add( "caption", "Im the prime31 logo" );
        param.Add( "description", "some text telling what this is all about" );

        FacebookAndroid.showDialog( "stream.publish", param );
	}

	#region queue
	
	private static void ClearEvents()
	{
		ST<Util>.inst().Log ("ClearEvents");

		m_qEvents.Clear ();
	}

	public static void addEvent( eEvent _Event )
	{
		ST<Util>.inst().Log ("addEvent ---> " + _Event );
		
		m_qEvents.Enqueue (_Event);		
	}
	
	private static eEvent popEvent()
	{
		eEvent Event = eEvent.None;
		if (m_qEvents.Count > 0) {
			Event = m_qEvents.Dequeue ();
			
			ST<Util>.inst().Log ("popEvent <--- " + Event );
		}		
		
		return Event;	
	}
	#endregion
	
	#region update

	private static void updateEvent()
	{
		// At most one event is handled per call, so a burst of events takes several frames to
		// drain.
		eEvent eEvent = popEvent();
		if( eEvent == eEvent.None )
			return;

		switch (eEvent) {
		case eEvent.Receive_User:
		case eEvent.Receive_User_Failed:
			break;

		// Both requests start here. Only the Me result stops the timer; a successful friend reply
		// only logs the list.
		case eEvent.Receive_Login:
			if( m_IsAutoConnect == false )
				Loading_Img.On_Unlimit (6);

			req_Me ();
			req_FriendsInfo ();
			break;

		case eEvent.Receive_Login_Failed :
			TurnOff_Waiting(0);
			GlobalPopup.PopupNetwork(70000191, "Receive_Login_Failed");
			G5_OneLobby.inst.OnLoginFailed_byFaceBook(0);
			break;

		case eEvent.Receive_Me:
			TurnOff_Waiting(2);
			ST<Util>.inst().Log ("Receive_Me id : " + m_MyInfo.id + ", nick : " + m_MyInfo.name );
			GlobalMyInfo.m_MemberNo = m_MyInfo.id;
			GlobalMyInfo.m_NickName = m_MyInfo.name;
			G5_OneLobby.inst.OnLogin_byFaceBook();
			break;

		case eEvent.Receive_Me_Failed :
			TurnOff_Waiting(1);
			GlobalPopup.PopupNetwork(70000191, "Receive_Me_Failed");
			G5_OneLobby.inst.OnLoginFailed_byFaceBook(1);
 			break;

		case eEvent.Receive_Friend:
			string strLog = "@@@ Friends count :" + m_Friends.Count + " @@@\n" ;
			
			for (int i = 0; i < m_Friends.Count; i++) 
			{
				PersonData data = m_Friends[ i ];
				strLog = strLog + "[" + i + "] id : " + data.id + ",name :" + data.name + "\n" ;
			}

			ST<Util>.inst().Log (strLog);
			break;

		case eEvent.Receive_Friend_Failed :
			TurnOff_Waiting(2);
			GlobalPopup.PopupNetwork(70000191, "Receive_Friend_Failed");
			G5_OneLobby.inst.OnLoginFailed_byFaceBook(2);
			break;

		
		case eEvent.Receive_Logout :
			ST<Util>.inst().Reset_n_PopUp_n_MoveLoginScene(true);
			// 로그인씬으로 이동.
			break;
		}
	}

	public static void update()
	{
		updateEvent ();

		// With the 5-second limit at 60 frames per second, about 300 updates without
		// TurnOff_Waiting trigger the reconnect once, and the timer is then switched off.
		if (IsWaiting) {
			WaitingDelay -= Time.deltaTime;

			if( WaitingDelay <= 0 )
			{				
				G5_OneLobby.inst.Disconnect_n_ReConnect( "FbUtil MAX_DELAY_TO_CONNECT_SUCCESS", eKeepAliveEvent.Kick_MaxDelay );
				TurnOff_Waiting ( 0 );
			}
		}
	}

	static void TurnOn_Waiting()
	{
		WaitingDelay	= MAX_DELAY_TO_CONNECT_SUCCESS;
		IsWaiting		= true;
	}

	/// <summary>
	/// _Caller only identifies the call site in the log.
	/// </summary>
	static void TurnOff_Waiting( byte _Caller )
	{
		ST<Util>.inst().Log ("FbUtil. TurnOff : " + _Caller );
		IsWaiting = false;	
	}

	#endregion
}
