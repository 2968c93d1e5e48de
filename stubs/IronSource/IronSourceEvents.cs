// Stand-in for the IronSource ad SDK's IronSourceEvents: the static events the SDK raises for
// rewarded videos, interstitials and banners. The agent (IronSource.cs) raises them synchronously.
using System;

/// <summary>
/// Events fire only through the internal Raise methods. Availability changes, rewarded show
/// failures, interstitial load failures and clicks, and every banner event except loaded have no
/// such method, so this stub never raises them, unlike the SDK, which does when those things
/// happen.
/// </summary>
public static class IronSourceEvents
{
    public static event Action onRewardedVideoAdOpenedEvent;

    public static event Action onRewardedVideoAdClosedEvent;

    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;

    public static event Action onRewardedVideoAdStartedEvent;

    public static event Action onRewardedVideoAdEndedEvent;

    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;

    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;

    public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent;

    public static event Action onInterstitialAdShowSucceededEvent;

    public static event Action<IronSourceError> onInterstitialAdShowFailedEvent;

    public static event Action onInterstitialAdClickedEvent;

    public static event Action onInterstitialAdOpenedEvent;

    public static event Action onInterstitialAdClosedEvent;

    public static event Action onBannerAdLoadedEvent;

    public static event Action<IronSourceError> onBannerAdLoadFailedEvent;

    public static event Action onBannerAdClickedEvent;

    public static event Action onBannerAdScreenPresentedEvent;

    public static event Action onBannerAdScreenDismissedEvent;

    public static event Action onBannerAdLeftApplicationEvent;

    internal static void RaiseRewardedVideoAdOpened()
    {
        onRewardedVideoAdOpenedEvent?.Invoke();
    }

    internal static void RaiseRewardedVideoAdStarted()
    {
        onRewardedVideoAdStartedEvent?.Invoke();
    }

    internal static void RaiseRewardedVideoAdEnded()
    {
        onRewardedVideoAdEndedEvent?.Invoke();
    }

    internal static void RaiseRewardedVideoAdRewarded(IronSourcePlacement placement)
    {
        onRewardedVideoAdRewardedEvent?.Invoke(placement);
    }

    internal static void RaiseRewardedVideoAdClosed()
    {
        onRewardedVideoAdClosedEvent?.Invoke();
    }

    internal static void RaiseInterstitialAdOpened()
    {
        onInterstitialAdOpenedEvent?.Invoke();
    }

    internal static void RaiseInterstitialAdShowSucceeded()
    {
        onInterstitialAdShowSucceededEvent?.Invoke();
    }

    internal static void RaiseInterstitialAdShowFailed(IronSourceError error)
    {
        onInterstitialAdShowFailedEvent?.Invoke(error);
    }

    internal static void RaiseInterstitialAdClosed()
    {
        onInterstitialAdClosedEvent?.Invoke();
    }

    internal static void RaiseBannerAdLoaded()
    {
        onBannerAdLoadedEvent?.Invoke();
    }
}
