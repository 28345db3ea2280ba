/// <summary>
/// Listener of the Facebook plug-in's session results. The plug-in reports login, a failed login
/// and logout by its events; each is only queued here, and fbUtil.update handles it, as it does the
/// graph results that ResultListener queues.
/// </summary>
public static class FacebookListener
{
	static bool m_IsListening = false;

	/// <summary>
	/// Joins the plug-in's events once; fbUtil calls it before each login and logout.
	/// </summary>
	public static void Listen()
	{
		if (m_IsListening)
			return;

		m_IsListening = true;
		FacebookAndroid.loginSucceeded += OnLogin;
		FacebookAndroid.loginFailed += OnLoginFailed;
		FacebookAndroid.loggedOut += OnLogout;
	}

	static void OnLogin()
	{ fbUtil.addEvent( fbUtil.eEvent.Receive_Login ); }

	static void OnLoginFailed( string _error )
	{
		ST<Util>.inst().Log( _error );
		fbUtil.addEvent( fbUtil.eEvent.Receive_Login_Failed );
	}

	static void OnLogout()
	{ fbUtil.addEvent( fbUtil.eEvent.Receive_Logout ); }
}
