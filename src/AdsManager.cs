/// <summary>
/// Wraps the IronSource SDK for rewarded videos, interstitials and a bottom banner, while
/// AdsManager is a MonoBehaviour front that forwards each call to the AdsIronSource singleton. Init
/// starts the SDK with all three ad units, or with rewarded video alone once remove-ads is owned,
/// and wires SDK events to state flags and reload calls. A rewarded show stores the caller's
/// callback; the reward event sets a flag, and the close or show-failed event answers that callback
/// once and clears it. Interstitials reload after a load failure or a close, and banners reload
/// after a load failure.
/// </summary>
public class AdsIronSource : Singleton<AdsIronSource>
{
	private static string APP_KEY = "YOUR_IRONSOURCE_APP_KEY";

	/// <summary>
	/// Availability handler from Init, called with each rewarded-video availability change the SDK
	/// reports.
	/// </summary>
	private System.Action<bool> rewardVideoAvailableCallback;

	/// <summary>
	/// Pending caller of PlayRewardVideo, set only when a show starts and cleared by the close or
	/// show-failed handler after it is answered.
	/// </summary>
	private System.Action<AdsManager.AdsVideoEndError> rewardVideoEndCallback;

	/// <summary>
	/// Set by the SDK's rewarded event and read at close, so a video closed with no reward reports
	/// UserCancel; reset at each show and after each close.
	/// </summary>
	private bool isRewardSuccess;

	public bool mIsShowingInterstitial;

	private bool mIsShowingBanner;

	public void Init(System.Action<bool> rewardVideoAvailableCallback, System.Action<bool> offerWallAvailableCallback)
	{
		this.rewardVideoAvailableCallback = rewardVideoAvailableCallback;
		// With remove-ads owned, only the rewarded unit is started, and the interstitial and
		// banner events below are never subscribed.
		if (!(SingletonMono<AdsManager>.I).IsBoughtRemoveAds())
		{
			IronSource.Agent.init(APP_KEY, new string[3]
			{
				IronSourceAdUnits.REWARDED_VIDEO,
				IronSourceAdUnits.INTERSTITIAL,
				IronSourceAdUnits.BANNER
			});
		}
		else
		{
			IronSource.Agent.init(APP_KEY, IronSourceAdUnits.REWARDED_VIDEO);
		}
		IronSourceEvents.onRewardedVideoAdOpenedEvent += delegate
		{
		};
		IronSourceEvents.onRewardedVideoAdClosedEvent += delegate
		{
			RewardVideoClose();
		};
		// The stored delegate comes from AdsManager.Init, which re-raises the value through its
		// OnAdsVideoAvaiable event.
		IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += delegate(bool b)
		{
			if (this.rewardVideoAvailableCallback != null)
			{
				this.rewardVideoAvailableCallback(b);
			}
		};
		IronSourceEvents.onRewardedVideoAdStartedEvent += delegate
		{
		};
		IronSourceEvents.onRewardedVideoAdEndedEvent += delegate
		{
		};
		// The close handler reads this flag, so the rewarded event must arrive before the close
		// event for the caller to get None.
		IronSourceEvents.onRewardedVideoAdRewardedEvent += delegate
		{
			isRewardSuccess = true;
		};
		IronSourceEvents.onRewardedVideoAdShowFailedEvent += delegate
		{
			// A failed show answers the caller of PlayRewardVideo as a video not watched to its end.
			if (rewardVideoEndCallback != null)
			{
				rewardVideoEndCallback(AdsManager.AdsVideoEndError.UserCancel);
			}
			rewardVideoEndCallback = null;
		};
		if (!(SingletonMono<AdsManager>.I).IsBoughtRemoveAds())
		{
			// A failed load requests another load right away.
			IronSourceEvents.onInterstitialAdLoadFailedEvent += delegate
			{
				LoadInterstitial();
			};
			IronSourceEvents.onInterstitialAdShowSucceededEvent += delegate
			{
			};
			IronSourceEvents.onInterstitialAdShowFailedEvent += delegate
			{
			};
			IronSourceEvents.onInterstitialAdClickedEvent += delegate
			{
			};
			IronSourceEvents.onInterstitialAdOpenedEvent += delegate
			{
				mIsShowingInterstitial = true;
			};
			// Preloads the next interstitial so one can be ready for the following
			// ShowInterstitial call.
			IronSourceEvents.onInterstitialAdClosedEvent += delegate
			{
				mIsShowingInterstitial = false;
				LoadInterstitial();
			};
			LoadInterstitial();
			// A loaded banner goes straight to ShowBanner, which can still decline to display it.
			IronSourceEvents.onBannerAdLoadedEvent += delegate
			{
				ShowBanner();
			};
			IronSourceEvents.onBannerAdLoadFailedEvent += delegate
			{
				LoadBanner();
			};
			IronSourceEvents.onBannerAdClickedEvent += delegate
			{
			};
			IronSourceEvents.onBannerAdScreenPresentedEvent += delegate
			{
				mIsShowingBanner = true;
			};
			IronSourceEvents.onBannerAdScreenDismissedEvent += delegate
			{
				mIsShowingBanner = false;
			};
			IronSourceEvents.onBannerAdLeftApplicationEvent += delegate
			{
			};
			LoadBanner();
		}
		IronSource.Agent.validateIntegration();
	}

	public void OnApplicationPause(bool isPaused)
	{
		IronSource.Agent.onApplicationPause(isPaused);
	}

	public bool IsVideoAvaiable()
	{
		return IronSource.Agent.isRewardedVideoAvailable();
	}

	public bool IsInterstitialAvaiable()
	{
		return IronSource.Agent.isInterstitialReady();
	}

	public bool IsShowInterstitial()
	{
		return mIsShowingInterstitial;
	}

	public bool IsBannerShowing()
	{
		return mIsShowingBanner;
	}

	/// <summary>
	/// Returns whether a show was started; when no video is available, the callback runs
	/// synchronously with UserCancel before false is returned, so the caller is answered on both
	/// paths.
	/// </summary>
	public bool PlayRewardVideo(System.Action<AdsManager.AdsVideoEndError> callback)
	{
		if (IsVideoAvaiable())
		{
			// Cleared before showing so a flag left from an earlier video cannot mark this one as
			// rewarded.
			isRewardSuccess = false;
			rewardVideoEndCallback = callback;
			IronSource.Agent.showRewardedVideo();
			return true;
		}
		if (callback != null)
		{
			callback(AdsManager.AdsVideoEndError.UserCancel);
		}
		return false;
	}

	private void RewardVideoClose()
	{
		if (rewardVideoEndCallback != null)
		{
			rewardVideoEndCallback(isRewardSuccess ? AdsManager.AdsVideoEndError.None : AdsManager.AdsVideoEndError.UserCancel);
			// Nulling stops a later close or show failure from answering the same caller twice.
			rewardVideoEndCallback = null;
		}
		isRewardSuccess = false;
	}

	/// <summary>
	/// Returns true only when the SDK was asked to show; if none is ready it starts a load and
	/// returns false, so a later call may succeed.
	/// </summary>
	public bool ShowInterstitial()
	{
		if ((SingletonMono<AdsManager>.I).IsBoughtRemoveAds())
		{
			return false;
		}
		if (IsInterstitialAvaiable())
		{
			IronSource.Agent.showInterstitial();
			return true;
		}
		LoadInterstitial();
		return false;
	}

	private void LoadInterstitial()
	{
		if (!(SingletonMono<AdsManager>.I).IsBoughtRemoveAds())
		{
			IronSource.Agent.loadInterstitial();
		}
	}

	/// <summary>
	/// The remove-ads check is applied in ShowBanner rather than here.
	/// </summary>
	public void LoadBanner()
	{
		IronSource.Agent.loadBanner(IronSourceBannerSize.BANNER, IronSourceBannerPosition.BOTTOM);
	}

	public void ShowBanner()
	{
		// Displays only if remove-ads is not owned, the daily reward popup is closed, and the
		// active scene is not build index 3 with Time.timeScale above 0.5; for example, in scene 3
		// at timeScale 1 the banner stays hidden, while at timeScale 0 it shows.
		if (!(SingletonMono<AdsManager>.I).IsBoughtRemoveAds() && (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex != 3 || !(UnityEngine.Time.timeScale > 0.5f)) && !Singleton<DailyRewardManager>.I.IsDailyRewardPopupOpen())
		{
			IronSource.Agent.displayBanner();
		}
	}

	public void HideBanner()
	{
		IronSource.Agent.hideBanner();
	}
}
public class AdsManager : SingletonMono<AdsManager>
{
	/// <summary>
	/// None means the reward event came before close; UserCancel covers a close without reward, no
	/// video available and a failed show.
	/// </summary>
	public enum AdsVideoEndError
	{
		UserCancel = 0,
		None = 1
	}

	private event System.Action<bool> OnAdsVideoAvaiable;

	public event System.Action<bool> OnOfferRewardAvaiable;

	public bool AutoRequestVideo = true;

	/// <summary>
	/// Either source alone marks remove-ads as bought: the GameDataManager pack record or a key in
	/// the saved iapPurchased dictionary.
	/// </summary>
	public bool IsBoughtRemoveAds()
	{
		return ((Singleton<GameDataManager>.I).IsBoughtIAPPack("com.dragon.removeads") || ((SingletonMono<DataManager>.I).saveData.iapPurchased).ContainsKey("com.dragon.removeads"));
	}

	/// <summary>
	/// The delegates re-raise through events, so listeners can subscribe before or after Init and
	/// still get later availability changes.
	/// </summary>
	public void Init()
	{
		Singleton<AdsIronSource>.I.Init(delegate(bool hasAds)
		{
			if (this.OnAdsVideoAvaiable != null)
			{
				this.OnAdsVideoAvaiable(hasAds);
			}
		}, delegate(bool hasAds)
		{
			if (this.OnOfferRewardAvaiable != null)
			{
				this.OnOfferRewardAvaiable(hasAds);
			}
		});
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	public void RequestVideo()
	{
	}

	public bool IsVideoAvaiable()
	{
		return Singleton<AdsIronSource>.I.IsVideoAvaiable();
	}

	public bool IsInterstitialAvaiable()
	{
		return Singleton<AdsIronSource>.I.IsInterstitialAvaiable();
	}

	public bool ShowVideo(System.Action<AdsManager.AdsVideoEndError> callback)
	{
		return Singleton<AdsIronSource>.I.PlayRewardVideo(callback);
	}

	public bool ShowInterstitial()
	{
		return Singleton<AdsIronSource>.I.ShowInterstitial();
	}

	public bool IsShowInterstitial()
	{
		return Singleton<AdsIronSource>.I.IsShowInterstitial();
	}

	public bool ShowOfferWall(System.Action<int> callback)
	{
		return false;
	}

	public bool IsOfferWallAvaiable()
	{
		return false;
	}

	/// <summary>
	/// Only later availability changes reach the listener; the current state is not replayed, so
	/// IsVideoAvaiable gives it.
	/// </summary>
	public void RegisterAdsAvailableCallback(System.Action<bool> callback)
	{
		this.OnAdsVideoAvaiable += callback;
		RequestVideo();
	}

	public void UnRegisterAdsAvailableCallback(System.Action<bool> callback)
	{
		this.OnAdsVideoAvaiable -= callback;
	}

	/// <summary>
	/// Unity pause message, passed on to the SDK.
	/// </summary>
	private void OnApplicationPause(bool isPaused)
	{
		Singleton<AdsIronSource>.I.OnApplicationPause(isPaused);
	}

	public bool IsBannerShowing()
	{
		return Singleton<AdsIronSource>.I.IsBannerShowing();
	}

	public void ShowBanner()
	{
		Singleton<AdsIronSource>.I.ShowBanner();
	}

	public void HideBanner()
	{
		Singleton<AdsIronSource>.I.HideBanner();
	}

	public void LoadBanner()
	{
		Singleton<AdsIronSource>.I.LoadBanner();
	}
}
