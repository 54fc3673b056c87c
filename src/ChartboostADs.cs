/*
 * Paces Chartboost interstitials by counting RefreshADS calls against a threshold, nextAdShow. One
 * call before the threshold it starts caching; at or past it, it shows the ad if caching succeeded
 * or retries the cache. bannerReady is set by the SDK callbacks that an instance registers in
 * Start and removes in OnDestroy, so it changes only while a component is alive. Showing resets
 * the count and draws a new threshold.
 */
using UnityEngine;

using ChartboostSDK;

public class ChartboostADs : MonoBehaviour {

    static public ChartboostADs instance;

    static public int bannerCont;
    static public int nextAdShow = 2;
    static public bool bannerReady;

    // Use this for initialization
    void Start()
    {
        Chartboost.didCacheInterstitial += didCacheInterstitial;
        Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
    }

    static public void RefreshADS()
    {

        Debug.Log("Refreshing ads");

        bannerCont++;

        // For example, with nextAdShow 2, the first call makes the count 1 and caches; the second
        // makes it 2 and shows the ad if it is ready.
        if (bannerCont + 1 == nextAdShow)
        {
            Debug.Log("Caching chartboost");
            Chartboost.cacheInterstitial(CBLocation.Default);
        }
        else if (bannerCont >= nextAdShow)
        {
            Debug.Log("Preparing to show chartboost");

            if (bannerReady) ShowAD();
            else Chartboost.cacheInterstitial(CBLocation.Default);

        }
    }

    //OnDestroy is called when the script is destroyed
    void OnDestroy()
    {
        //Unregister chartboost
        Chartboost.didCacheInterstitial -= didCacheInterstitial;
        Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
    }

    static public void ShowAD()
    {

        Debug.Log("Show ads");

        Chartboost.showInterstitial(CBLocation.Default);

        // Integer Random.Range excludes 4, so the next threshold is 2 or 3 calls.
        nextAdShow = Random.Range(2, 4);
        bannerCont = 0;
        bannerReady = false;
    }

    void didCacheInterstitial(CBLocation location)
    {
        Debug.Log("chartboost banner ready");
        bannerReady = true;
    }
    void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
    {
        Debug.Log(string.Format("didFailToLoadInterstitial: {0} at location {1}", error, location));
        bannerReady = false;
    }
}
