/*
 * Drives AdMob banners and interstitials from one object that stays alive across scenes. Start
 * checks that ad unit IDs are set, clears AdController.adMobInterstitialsReady and requests the
 * first interstitial. OnEnable and OnDisable attach and detach the event handlers, which set that
 * flag as interstitials arrive or fail. Showing an interstitial clears the flag and starts a
 * 60-second wait before the next request. When an interstitial is closed, adDone goes to
 * AdController and a new request is made at once. Failed requests are retried while the counter
 * stays above zero.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class tsAdMob : MonoBehaviour
{
    public string iosInterstitialId = System.String.Empty;
    public string androiInterstitialId = System.String.Empty;
    public string iosBannerId = System.String.Empty;
    public string androidBannerId = System.String.Empty;
    public AdMobLocation adLocaation = AdMobLocation.BottomCenter;
    public AdMobBanner adMobile = AdMobBanner.Banner;
    public AdMobBanner adTablet = AdMobBanner.IABLeaderboard;
    public bool skipAdMob = false;
    /// <summary>
    /// Starting at 3, a failure drops it to 2 and retries, then to 1 and retries, then to 0 and
    /// stops, so there are three requests in all. Only showInterstitial resets it.
    /// </summary>
    int interstitialRetry = 3;
    public virtual void Start()
    {
        UnityEngine.Object.DontDestroyOnLoad(gameObject);
        if (!skipAdMob)
        {
            // A missing ID is only logged; the interstitial request below still goes out with the
            // empty IDs.
            if (iosBannerId == System.String.Empty && iosInterstitialId == System.String.Empty)
            {
                Debug.LogError("tsAdMob: Ingen iosBannerId eller iosInterstitialId satt!");
            }
            if (androidBannerId == System.String.Empty && androiInterstitialId == System.String.Empty)
            {
                Debug.LogError("tsAdMob: Ingen androidBannerId eller androiInterstitialId satt!");
            }

            // The flag stays false until interstitialReceived fires for this request.
            AdController.adMobInterstitialsReady = false;
            AdMob.requestInterstital(androiInterstitialId, iosInterstitialId);
        }
    }

    public virtual void OnEnable()
    {
        AdMob.receivedAdEvent += receivedAdEvent;
        AdMob.failedToReceiveAdEvent += failedToReceiveAdEvent;
        AdMob.interstitialReceivedAdEvent += interstitialReceived;
        AdMob.interstitialFailedToReceiveAdEvent += interstitialFailedToReceive;
        // The dismiss event comes from AdMobAndroidManager, not from the AdMob class, so it needs
        // its own unsubscribe in OnDisable.
        AdMobAndroidManager.interstitialDismissingScreenEvent += interstitialClosed;
    }

    public virtual void OnDisable()
    {
        AdMob.receivedAdEvent -= receivedAdEvent;
        AdMob.failedToReceiveAdEvent -= failedToReceiveAdEvent;
        AdMob.interstitialReceivedAdEvent -= interstitialReceived;
        AdMob.interstitialFailedToReceiveAdEvent -= interstitialFailedToReceive;
        AdMobAndroidManager.interstitialDismissingScreenEvent -= interstitialClosed;
    }

    /// <summary>
    /// "show" creates a banner sized to the screen, "hide" and "remove" both destroy it, and any
    /// other string is ignored.
    /// </summary>
    public virtual void adMobBannerAction(string action)
    {
        if (action == "show")
        {
            // Landscape switches to the tablet banner at 1000 px width, portrait at 728. For
            // example, portrait 720 wide gives adMobile and landscape 1280 wide gives adTablet.
            // Equal width and height count as portrait.
            if (Screen.width > Screen.height)
            {
                if (Screen.width < 1000)
                    AdMob.createBanner(iosBannerId, androidBannerId, adMobile, adLocaation);
                else
                    AdMob.createBanner(iosBannerId, androidBannerId, adTablet, adLocaation);
            }
            else
            {
                if (Screen.width < 728)
                    AdMob.createBanner(iosBannerId, androidBannerId, adMobile, adLocaation);
                else
                    AdMob.createBanner(iosBannerId, androidBannerId, adTablet, adLocaation);
            }
        }
        else if (action == "hide" || action == "remove")
        {
            AdMob.destroyBanner();
        }
    }

    public virtual void showInterstitial()
    {
        if (UnityEngine.Object.ReferenceEquals(typeof(AdMob), null) == false)
        {
            AdMob.displayInterstital();
            interstitialRetry = 3;
        }
        // The flag is cleared because the shown ad is used up; it turns true again only through
        // interstitialReceived.
        AdController.adMobInterstitialsReady = false;
        // This delayed request comes on top of the immediate one that interstitialClosed makes
        // when the ad is dismissed.
        StartCoroutine_Auto(waitAndCache());
    }

    public virtual IEnumerator waitAndCache()
    {
        yield return new WaitForSeconds(60);
        cacheInterstitials();
    }

    public virtual void cacheInterstitials()
    {
        Debug.Log("Trying to cache Admob Interstitial");
        AdMob.requestInterstital(androiInterstitialId, iosInterstitialId);
    }

    public virtual void receivedAdEvent()
    {
        Debug.Log("AdMob: Ad received!");
    }

    public virtual void failedToReceiveAdEvent(string error)
    {
        Debug.Log("AdMob: Failed to load Ad, err=" + error);
    }

    public virtual void interstitialReceived()
    {
        Debug.Log("AdMob Inter (Ok): interstitialReceived");
        AdController.adMobInterstitialsReady = true;
    }

    public virtual void interstitialFailedToReceive(string error)
    {
        Debug.Log("AdMob Inter (Fail): interstitialFailedToReceive, error=" + error);
        AdController.adMobInterstitialsReady = false;
        interstitialRetry--;
        // The retry reuses the same IDs, and each failure takes one step from the counter.
        if (interstitialRetry > 0)
            AdMob.requestInterstital(androiInterstitialId, iosInterstitialId);
    }

    public virtual void interstitialClosed()
    {
        Debug.Log("AdMob: interstitialClosed");
        // DontRequireReceiver means AdController raises no error if it has no adDone method.
        UnityEngine.GameObject.Find("AdController").SendMessage("adDone", SendMessageOptions.DontRequireReceiver);
        cacheInterstitials();
    }
}
