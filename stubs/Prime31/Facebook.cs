// Stand-in for the Prime31 Social Networking plugin, Facebook part (FacebookCombo, FacebookManager):
// no Facebook here. A login opens the session, a dialog prints its parameters and completes with a
// success url, a reauthorization succeeds; each answer comes through FacebookManager's events.
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public enum FacebookSessionDefaultAudience
{
	None,
	OnlyMe,
	Friends,
	Everyone
}


public static class FacebookCombo
{
	private static bool sessionOpen;

	public static void init()
	{
	}

	// the url the app was launched with; this machine starts it with none
	public static string getAppLaunchUrl()
	{
		return string.Empty;
	}

	public static bool isSessionValid()
	{
		return sessionOpen;
	}

	public static void loginWithReadPermissions(string[] permissions)
	{
		ManagerHost.later(() => {
			sessionOpen = true;
			FacebookManager.sessionOpened();
		});
	}

	public static void showDialog(string dialogType, Dictionary<string, string> options)
	{
		List<string> parts = new List<string>();
		if (options != null)
		{
			foreach (KeyValuePair<string, string> pair in options)
				parts.Add(pair.Key + "=" + pair.Value);
		}
		Debug.Log("Facebook dialog " + dialogType + ": " + string.Join(", ", parts.ToArray()));
		ManagerHost.later(() => FacebookManager.dialogCompletedWithUrl("fbconnect://success?post_id=1"));
	}

	public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience)
	{
		ManagerHost.later(() => FacebookManager.reauthorizationSucceeded());
	}
}


public static class FacebookManager
{
	public static event Action sessionOpenedEvent;
	public static event Action<P31Error> loginFailedEvent;
	public static event Action<string> dialogCompletedWithUrlEvent;
	public static event Action<P31Error> dialogFailedEvent;
	public static event Action<object> graphRequestCompletedEvent;
	public static event Action<P31Error> graphRequestFailedEvent;
	public static event Action<bool> facebookComposerCompletedEvent;
	public static event Action reauthorizationSucceededEvent;
	public static event Action<P31Error> reauthorizationFailedEvent;

	internal static void sessionOpened()
	{
		if (sessionOpenedEvent != null)
			sessionOpenedEvent();
	}

	internal static void dialogCompletedWithUrl(string url)
	{
		if (dialogCompletedWithUrlEvent != null)
			dialogCompletedWithUrlEvent(url);
	}

	internal static void reauthorizationSucceeded()
	{
		if (reauthorizationSucceededEvent != null)
			reauthorizationSucceededEvent();
	}
}
