/*
 * Drives IronSource rewarded video, interstitial and banner ads for the game, unless remove-ads
 * has been bought. Init starts the SDK and subscribes handlers that keep flags for whether an
 * interstitial is open and whether the banner screen is presented. These handlers also load again
 * after a banner load fails or an interstitial closes. Many public methods are aliases that
 * forward to one implementation. Because the class is not a MonoBehaviour, its owner must pass on
 * pause events.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class IronSourceAds
{
    /// <summary>
    /// Stored before the remove-ads check, so it is kept even when the SDK is never started; only
    /// the availability event invokes it.
    /// </summary>
    System.Action<bool> rewardVideoAvailableCallback;
    System.Action<AdsManager.AdsVideoEndError> callbackVideoEnd;
    static string IRON_SOURCE_APP_KEY = "YOUR_IRONSOURCE_APP_KEY";
    bool IsVideoCallbackInfoReceived;
    /// <summary>
    /// Set by the opened event and cleared by the closed event.
    /// </summary>
    public bool mIsShowingInterstitial;
    /// <summary>
    /// Follows only the banner screen-presented and screen-dismissed events, not whether a banner
    /// has loaded.
    /// </summary>
    bool isBannerShowing;

    public void Init(System.Action<bool> rewardVideoAvailableCallback, System.Action<bool> offerWallAvailableCallback)
    {
        this.rewardVideoAvailableCallback = rewardVideoAvailableCallback;
        // With remove-ads bought, the SDK is not started and no handler is subscribed, so none of
        // the event methods below ever runs.
        if (SingletonMono<AdsManager>.I.IsBoughtRemoveAds())
        {
            return;
        }
   
        IronSource.Agent.init(
            IRON_SOURCE_APP_KEY,
            IronSourceAdUnits.REWARDED_VIDEO,
            IronSourceAdUnits.INTERSTITIAL,
            IronSourceAdUnits.BANNER
        );
        // Handlers are added with +=, so calling Init a second time subscribes each one again and
        // every event then runs its handler twice.
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += OnRewardedVideoAvailabilityChanged;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += OnRewardedVideoRewarded;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += OnRewardedVideoShowFailed;
        IronSourceEvents.onInterstitialAdLoadFailedEvent += OnInterstitialLoadFailed;
        IronSourceEvents.onInterstitialAdOpenedEvent += OnInterstitialOpened;
        IronSourceEvents.onInterstitialAdClosedEvent += OnInterstitialClosed;
        IronSourceEvents.onBannerAdLoadedEvent += OnBannerLoaded;
        IronSourceEvents.onBannerAdLoadFailedEvent += OnBannerLoadFailed;
        IronSourceEvents.onBannerAdScreenPresentedEvent += OnBannerScreenPresented;
        IronSourceEvents.onBannerAdScreenDismissedEvent += OnBannerScreenDismissed;

    }

    public void Initialize(System.Action<bool> rewardVideoAvailableCallback, System.Action<bool> offerWallAvailableCallback)
    {
        Init(rewardVideoAvailableCallback, offerWallAvailableCallback);
    }

    public void OnApplicationPause(bool isPaused)
    {
        // The owner must call this from its own pause callback, since nothing here receives Unity
        // lifecycle messages.
        IronSource.Agent.onApplicationPause(isPaused);
    }

    public void OnAppPaused(bool isPaused)
    {
        OnApplicationPause(isPaused);
    }

    void OnBannerLoaded()
    {
        ShowBanner();
    }

    void OnBannerLoadFailed(IronSourceError info)
    {
        // A failed load asks for another at once, so with no fill this keeps retrying with no
        // delay or limit.
        LoadBanner();
    }

    void OnBannerScreenPresented()
    {
        isBannerShowing = true;
    }

    void OnBannerScreenDismissed()
    {
        isBannerShowing = false;
    }

    void OnInterstitialOpened()
    {
        mIsShowingInterstitial = true;
    }

    void OnInterstitialClosed()
    {
        // Cleared before the next request, so IsShowInterstitial reports false as soon as the ad
        // closes.
        mIsShowingInterstitial = false;
        RequestInterstitial();
    }

    void OnInterstitialLoadFailed(IronSourceError info)
    {
        RequestInterstitial();
    }

    void OnRewardedVideoShowFailed(IronSourceError info)
    {
        callbackVideoEnd = null;
    }

    void OnRewardedVideoAvailabilityChanged(bool available)
    {
        // Null-checked because Init stores whatever callback it is given, including null.
        if (rewardVideoAvailableCallback != null)
        {
            rewardVideoAvailableCallback.Invoke(available);
        }
    }

    void OnRewardedVideoRewarded(IronSourcePlacement placement)
    {
        IsVideoCallbackInfoReceived = true;
    }

    void RequestInterstitial()
    {
        if (SingletonMono<AdsManager>.I.IsBoughtRemoveAds())
        {
            return;
        }
    }

    /// <summary>
    /// Returns false and leaves the stored callback unchanged when no video is ready. True means
    /// only that the show was requested.
    /// </summary>
    public bool PlayRewardVideo(System.Action<AdsManager.AdsVideoEndError> callback)
    {
        if (IsVideoAvaiable())
        {
            // Reset before showing, so only a rewarded event from this showing sets it again.
            IsVideoCallbackInfoReceived = false;
            callbackVideoEnd = callback;
            IronSource.Agent.showRewardedVideo();
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool StartRewardVideo(System.Action<AdsManager.AdsVideoEndError> callback)
    {
        return PlayRewardVideo(callback);
    }

    public bool IsVideoAvaiable()
    {
        return IronSource.Agent.isRewardedVideoAvailable();
    }

    public bool IsRewardVideoReady()
    {
        return IsVideoAvaiable();
    }

    public bool IsRewardVideoAvailable()
    {
        return IsVideoAvaiable();
    }

    public bool IsInterstitialAvaiable()
    {
        return IronSource.Agent.isInterstitialReady();
    }

    public bool IsInterstitialReady()
    {
        return IsInterstitialAvaiable();
    }

    public bool IsShowInterstitial()
    {
        return mIsShowingInterstitial;
    }

    public bool IsInterstitialOpen()
    {
        return IsShowInterstitial();
    }

    public void LoadBanner()
    {
        // Success leads to OnBannerLoaded and failure to OnBannerLoadFailed, which loads again.
        IronSource.Agent.loadBanner(IronSourceBannerSize.BANNER, IronSourceBannerPosition.BOTTOM);
    }

    public void LoadBannerNow()
    {
        LoadBanner();
    }

    public void ShowBanner()
    {
        Scene sceneMaster = SceneManager.GetActiveScene();

        if (SingletonMono<AdsManager>.I.IsBoughtRemoveAds())
        {
            return;
        }
        // Build index 3 is the one SceneIndex names Battle. With a time scale below 1 (slowed or
        // paused), the method returns.
        if (sceneMaster.buildIndex != 3)
            return;
        if (Time.timeScale < 1)
            return;

        if (!Singleton<DailyRewardManager>.I.IsDailyRewardPopupOpen())
            return;
    }

    public void WaitForBannerScene()
    {
        ShowBanner();
    }

    public void WaitForBannerSceneReady()
    {
        ShowBanner();
    }

    public void HideBanner()
    {
        IronSource.Agent.hideBanner();
    }

    public void HideBannerNow()
    {
        HideBanner();
    }

    public bool IsBannerShowing()
    {
        // IsBannerVisible and IsBannerActive read this same flag.
        return isBannerShowing;
    }

    public bool IsBannerVisible()
    {
        return IsBannerShowing();
    }

    public bool IsBannerActive()
    {
        return IsBannerShowing();
    }

    public bool ShowInterstitial()
    {
        if (SingletonMono<AdsManager>.I.IsBoughtRemoveAds())
        {
            return false;
        }

        return false;
    }

    public bool TryShowInterstitial()
    {
        return ShowInterstitial();
    }
}
