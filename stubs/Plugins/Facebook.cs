// Stand-in for the Facebook plug-in (Android): FacebookAndroid and Facebook.instance.graphRequest.
// A sign-in service is not rebuilt: the plug-in answers from the account the host sets with
// Facebook.SetUser and Facebook.AddFriend, and reports login and logout by its events, which the
// game's FacebookListener joins. Own code, written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class FacebookAndroid
{
    internal static bool session;

    public static void init(string appId) { Debug.Log("FacebookAndroid.init " + appId); }

    // The results of login and logout, which the plug-in reports to the game's listeners.
    public static event Action loginSucceeded;
    public static event Action<string> loginFailed;
    public static event Action loggedOut;

    public static bool isSessionValid() { return session; }

    // Signs in as the host's user, where the host set one; refused otherwise. Like the plug-in, it
    // runs on the device only: in the editor nothing happens.
    public static void login()
    {
        if (Application.isEditor) return;
        session = Facebook.userId != null;
        if (session) { if (loginSucceeded != null) loginSucceeded(); }
        else if (loginFailed != null) loginFailed("login refused: no account");
    }

    public static void logout()
    {
        if (Application.isEditor) return;
        session = false;
        if (loggedOut != null) loggedOut();
    }

    public static void showDialog(string dialogType, Dictionary<string, string> options)
    {
        Debug.Log("FacebookAndroid.showDialog " + dialogType);
    }
}

public class Facebook
{
    static readonly Facebook m_instance = new Facebook();
    internal static string userId, userName;
    static readonly List<Hashtable> friends = new List<Hashtable>();

    public static Facebook instance { get { return m_instance; } }

    // Host setting: the account that signs in (null: none), and its friends.
    public static void SetUser(string id, string name)
    {
        userId = id;
        userName = name;
        friends.Clear();
    }

    public static void AddFriend(string id, string name) { friends.Add(Person(id, name)); }

    static Hashtable Person(string id, string name)
    {
        Hashtable h = new Hashtable();
        h["id"] = id;
        h["name"] = name;
        return h;
    }

    // "me" gives the user, "me/friends" gives { data: [friends] }, a user id gives that person; each
    // needs a signed-in session.
    public void graphRequest(string graphPath, Action<string, object> completionHandler)
    {
        if (!FacebookAndroid.session) { completionHandler("not signed in", null); return; }
        if (graphPath == "me") { completionHandler(null, Person(userId, userName)); return; }
        if (graphPath == "me/friends")
        {
            Hashtable result = new Hashtable();
            result["data"] = new ArrayList(friends);
            completionHandler(null, result);
            return;
        }
        if (graphPath == userId) { completionHandler(null, Person(userId, userName)); return; }
        foreach (Hashtable f in friends)
            if ((string)f["id"] == graphPath) { completionHandler(null, f); return; }
        completionHandler("unknown user " + graphPath, null);
    }
}
