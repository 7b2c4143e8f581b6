// Stand-in for the Prime31 Social Networking plugin, Twitter part (TwitterCombo, TwitterManager):
// no Twitter here. The login dialog logs in, a status update prints its text and finishes with
// the posted status as result; each answer comes through TwitterManager's events.
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public static class TwitterCombo
{
	private static bool loggedIn;

	public static void init(string consumerKey, string consumerSecret)
	{
	}

	public static bool isLoggedIn()
	{
		return loggedIn;
	}

	public static void showLoginDialog()
	{
		ManagerHost.later(() => {
			loggedIn = true;
			TwitterManager.loginSucceeded("player");
		});
	}

	public static void postStatusUpdate(string status)
	{
		Debug.Log("Twitter status update: " + status);
		post(status);
	}

	public static void postStatusUpdate(string status, string pathToImage)
	{
		Debug.Log("Twitter status update with image " + pathToImage + ": " + status);
		post(status);
	}

	private static void post(string status)
	{
		Dictionary<string, object> result = new Dictionary<string, object>();
		result.Add("id_str", "1");
		result.Add("text", status);
		ManagerHost.later(() => TwitterManager.requestDidFinish(result));
	}
}


public static class TwitterManager
{
	public static event Action<string> loginSucceededEvent;
	public static event Action<string> loginFailedEvent;
	public static event Action<object> requestDidFinishEvent;
	public static event Action<string> requestDidFailEvent;
	public static event Action<bool> tweetSheetCompletedEvent;

	internal static void loginSucceeded(string username)
	{
		if (loginSucceededEvent != null)
			loginSucceededEvent(username);
	}

	internal static void requestDidFinish(object result)
	{
		if (requestDidFinishEvent != null)
			requestDidFinishEvent(result);
	}
}
