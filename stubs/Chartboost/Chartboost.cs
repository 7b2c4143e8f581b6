// Stand-in for the Chartboost plugin (Prime31's cross-platform Chartboost class): no ad network
// here. Caching reports the ad cached, showing it prints a line and reports it dismissed.
// Answers come a frame later, as from the native side.
using System;
using UnityEngine;
using Prime31;

public static class Chartboost
{
	public static event Action<string> didCacheInterstitialEvent;
	public static event Action<string> didFailToCacheInterstitialEvent;
	public static event Action<string> didFinishInterstitialEvent;
	public static event Action didCacheMoreAppsEvent;
	public static event Action didFailToCacheMoreAppsEvent;
	public static event Action<string> didFinishMoreAppsEvent;

	public static void init(string androidAppId, string androidAppSignature, string iosAppId, string iosAppSignature, bool shouldRequestInterstitialsInFirstSession)
	{
	}

	public static void cacheInterstitial(string location)
	{
		ManagerHost.later(() => {
			if (didCacheInterstitialEvent != null)
				didCacheInterstitialEvent(location);
		});
	}

	public static void showInterstitial(string location)
	{
		Debug.Log("Chartboost interstitial shown (" + location + ")");
		ManagerHost.later(() => {
			if (didFinishInterstitialEvent != null)
				didFinishInterstitialEvent("dismiss");
		});
	}

	public static void cacheMoreApps(string location)
	{
		ManagerHost.later(() => {
			if (didCacheMoreAppsEvent != null)
				didCacheMoreAppsEvent();
		});
	}

	public static void showMoreApps(string location)
	{
		Debug.Log("Chartboost more apps shown (" + location + ")");
		ManagerHost.later(() => {
			if (didFinishMoreAppsEvent != null)
				didFinishMoreAppsEvent("dismiss");
		});
	}
}
