// Stand-in for the IronSource ad SDK's agent (IronSource.Agent): a plain ad service with no
// network. A rewarded video is always ready and, when shown, is watched to its end at once; a
// loaded interstitial opens and closes at once; a loaded banner shows and hides. The SDK's events
// are raised synchronously, in the SDK's order, so the game's handlers run before the call returns.
using UnityEngine;

public class IronSource
{
    // Error code the SDK answers when a show is asked for with no ad loaded.
    const int NoAdsToShowErrorCode = 509;

    static IronSource agent;

    bool interstitialLoaded;
    bool bannerLoaded;

    public static IronSource Agent
    {
        get
        {
            if (agent == null)
            {
                agent = new IronSource();
            }
            return agent;
        }
    }

    public bool BannerVisible { get; private set; }

    public void init(string appKey, params string[] adUnits)
    {
        Debug.Log("[IronSource] init " + appKey + " (" + string.Join(", ", adUnits) + ")");
    }

    public void validateIntegration()
    {
        Debug.Log("[IronSource] validateIntegration");
    }

    public void onApplicationPause(bool isPaused)
    {
    }

    public bool isRewardedVideoAvailable()
    {
        return true;
    }

    public void showRewardedVideo()
    {
        Debug.Log("[IronSource] rewarded video shown");
        IronSourceEvents.RaiseRewardedVideoAdOpened();
        IronSourceEvents.RaiseRewardedVideoAdStarted();
        IronSourceEvents.RaiseRewardedVideoAdEnded();
        IronSourceEvents.RaiseRewardedVideoAdRewarded(new IronSourcePlacement("DefaultRewardedVideo", "Virtual Item", 1));
        IronSourceEvents.RaiseRewardedVideoAdClosed();
    }

    public bool isInterstitialReady()
    {
        return interstitialLoaded;
    }

    public void loadInterstitial()
    {
        interstitialLoaded = true;
    }

    public void showInterstitial()
    {
        if (!interstitialLoaded)
        {
            IronSourceEvents.RaiseInterstitialAdShowFailed(new IronSourceError(NoAdsToShowErrorCode, "No ads to show"));
            return;
        }
        interstitialLoaded = false;
        Debug.Log("[IronSource] interstitial shown");
        IronSourceEvents.RaiseInterstitialAdOpened();
        IronSourceEvents.RaiseInterstitialAdShowSucceeded();
        IronSourceEvents.RaiseInterstitialAdClosed();
    }

    public void loadBanner(IronSourceBannerSize size, IronSourceBannerPosition position)
    {
        bannerLoaded = true;
        IronSourceEvents.RaiseBannerAdLoaded();
    }

    public void displayBanner()
    {
        if (bannerLoaded)
        {
            BannerVisible = true;
        }
    }

    public void hideBanner()
    {
        BannerVisible = false;
    }
}
