// Stand-in for the Prime31 AdMob plugin (the cross-platform AdMob class and the Android manager):
// no ad network here. An interstitial request reports it received, showing it prints a line and
// reports it closed; a banner prints a line and reports an ad received. Answers come a frame later.
using System;
using UnityEngine;
using Prime31;

public enum AdMobLocation
{
	TopLeft,
	TopCenter,
	TopRight,
	Centered,
	BottomLeft,
	BottomCenter,
	BottomRight
}


public enum AdMobBanner
{
	Banner,
	MediumRectangle,
	IABBanner,
	IABLeaderboard,
	SmartBanner
}


public static class AdMob
{
	public static event Action receivedAdEvent;
	public static event Action<string> failedToReceiveAdEvent;
	public static event Action interstitialReceivedAdEvent;
	public static event Action<string> interstitialFailedToReceiveAdEvent;

	public static void createBanner(string iosAdUnitId, string androidAdUnitId, AdMobBanner bannerType, AdMobLocation location)
	{
		Debug.Log("AdMob banner " + bannerType + " at " + location + " (" + androidAdUnitId + ")");
		ManagerHost.later(() => {
			if (receivedAdEvent != null)
				receivedAdEvent();
		});
	}

	public static void destroyBanner()
	{
		Debug.Log("AdMob banner removed");
	}

	public static void requestInterstital(string androidAdUnitId, string iosAdUnitId)
	{
		ManagerHost.later(() => {
			if (interstitialReceivedAdEvent != null)
				interstitialReceivedAdEvent();
		});
	}

	public static void displayInterstital()
	{
		Debug.Log("AdMob interstitial shown");
		ManagerHost.later(() => AdMobAndroidManager.interstitialDismissingScreen());
	}
}


public static class AdMobAndroidManager
{
	public static event Action interstitialDismissingScreenEvent;

	internal static void interstitialDismissingScreen()
	{
		if (interstitialDismissingScreenEvent != null)
			interstitialDismissingScreenEvent();
	}
}
