/*
 * Wraps Chartboost interstitials and the more-apps page. Start checks the Android credentials,
 * turns itself off on the Amazon store, and otherwise initializes, caches an interstitial and, one
 * second later, caches the more-apps page. The event handlers keep adReady and
 * AdController.chartBoostReady in step: both turn true when an interstitial is cached, and
 * showChartBoost clears them when it shows one. A finished interstitial stores its parameter in
 * adAction, caches the next one and sends adDone to AdController.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class tsChartBoost : MonoBehaviour
{
    /// <summary>
    /// This is static, so every instance shares it; it holds the parameter of the last
    /// didFinishInterstitialEvent.
    /// </summary>
    [NonSerialized]
    public static string adAction = string.Empty;
    /// <summary>
    /// The same location name goes to every cache and show call.
    /// </summary>
    private string location = "None";
    private bool adReady = false;
    private bool moreAppsReady = false;
    public string appId_ios = string.Empty;
    public string appSignature_ios = string.Empty;
    public string appId_android = string.Empty;
    public string appSignature_android = string.Empty;
    public string appId_Amazon = string.Empty;
    public string appSignature_Amazon = string.Empty;
    /// <summary>
    /// Start forces this to true on the Amazon store, whatever the inspector says.
    /// </summary>
    public bool disable = false;

    public virtual IEnumerator Start()
    {
        if (AdController.isAmazonStore == true)
        {
        }
        else
        {
            if (appSignature_android == string.Empty)
                Debug.LogError("var appSignature_android er ikke utfyllt!!");
            if (appId_android == string.Empty)
                Debug.LogError("var appId_android er ikke utfyllt!!");
        }

        if (AdController.isAmazonStore == true)
        {
            disable = true;
        }

        if (!disable)
        {
            // Only the Android and iOS credential pairs are passed; the Amazon fields are never
            // sent here.
            Chartboost.init(appId_android, appSignature_android, appId_ios, appSignature_ios, true);
            Chartboost.cacheInterstitial(location);
            // The more-apps cache starts one second after the interstitial cache.
            yield return new WaitForSeconds(1);
            Chartboost.cacheMoreApps(null);
        }
    }

    public virtual void OnEnable()
    {
        Chartboost.didCacheInterstitialEvent += didCacheInterstitialEvent;
        Chartboost.didFailToCacheInterstitialEvent += didFailToCacheInterstitialEvent;
        Chartboost.didFinishInterstitialEvent += didFinishInterstitialEvent;
        Chartboost.didCacheMoreAppsEvent += didCacheMoreAppsEvent;
        Chartboost.didFailToCacheMoreAppsEvent += didFailToCacheMoreAppsEvent;
        Chartboost.didFinishMoreAppsEvent += didFinishMoreAppsEvent;
    }

    public virtual void OnDisable()
    {
        Chartboost.didCacheInterstitialEvent -= didCacheInterstitialEvent;
        Chartboost.didFailToCacheInterstitialEvent -= didFailToCacheInterstitialEvent;
        Chartboost.didFinishInterstitialEvent -= didFinishInterstitialEvent;
        Chartboost.didCacheMoreAppsEvent -= didCacheMoreAppsEvent;
        Chartboost.didFailToCacheMoreAppsEvent -= didFailToCacheMoreAppsEvent;
        Chartboost.didFinishMoreAppsEvent -= didFinishMoreAppsEvent;
    }

    public virtual void showMoreGames()
    {
        Chartboost.showMoreApps(null);
    }

    public virtual void didCacheInterstitialEvent(string loc)
    {
        adReady = true;
        AdController.chartBoostReady = true;
        Debug.Log("CHART: didCacheInterstitialEvent" + loc);
    }

    public virtual void didFailToCacheInterstitialEvent(string loc)
    {
        // adReady keeps its value here; the next cache request comes only from
        // didFinishInterstitialEvent.
        Debug.Log("CHART: didFailToCacheInterstitialEvent: " + loc);
    }

    public virtual void didFinishInterstitialEvent(string param)
    {
        Debug.Log("CHART: didFinishInterstitialEvent: " + param);
        adAction = param;
        // This re-caches at once so the next showChartBoost has an ad after
        // didCacheInterstitialEvent fires.
        Chartboost.cacheInterstitial(location);
        UnityEngine.GameObject.Find("AdController").SendMessage("adDone", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void didCacheMoreAppsEvent()
    {
        Debug.Log("didCacheMoreAppsEvent");
        moreAppsReady = true;
    }

    public virtual void didFailToCacheMoreAppsEvent()
    {
        Debug.Log("didFailToCacheMoreAppsEvent");
        moreAppsReady = false;
    }

    public virtual void didFinishMoreAppsEvent(string param)
    {
        Debug.Log("didFinishMoreAppsEvent: " + param);
    }

    public virtual void showChartBoost()
    {
        // With no cached ad this does nothing. Clearing both flags makes a second call wait for
        // the next cache.
        if (adReady)
        {
            Chartboost.showInterstitial(location);
            adReady = false;
            AdController.chartBoostReady = false;
        }
    }
}
