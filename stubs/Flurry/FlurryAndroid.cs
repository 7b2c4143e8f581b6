// Stand-in for the Prime31 Flurry Analytics plugin (Android): nothing is sent, each call prints a line.
using UnityEngine;

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool initializeAppCircle, bool enableAppCircleTestMode)
	{
		Debug.Log("Flurry session started (" + apiKey + ")");
	}

	public static void logEvent(string eventName)
	{
		Debug.Log("Flurry event: " + eventName);
	}

	public static void logEvent(string eventName, bool isTimed)
	{
		Debug.Log("Flurry event: " + eventName + (isTimed ? " (timed)" : ""));
	}

	public static void endTimedEvent(string eventName)
	{
		Debug.Log("Flurry timed event ended: " + eventName);
	}
}
