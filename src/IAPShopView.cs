/*
 * Runs the shop screen. It shows the player's zeni and diamond totals, shows or hides the
 * starter-pack offer, and turns diamonds or watched ad videos into zeni. Refresh rebuilds the
 * display from DataManager when Setup runs and again after the walk-in finishes. Each trade of
 * diamonds for zeni goes through BuyZeniWithDiamond, which checks the balance, spends the
 * diamonds, credits the zeni, redraws the view and opens a result dialog. Ad rewards use the same
 * path with a diamond cost of zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class IAPShopView : View 
{
	public GameObject OBJ_STARTER_PACK;

	public Text LBL_ZENIE;
	public Text LBL_DIAMOND;

	public GameObject[] OBJ_FIRSTPURCHASE;

	/// <summary>
	/// Fills the labels at setup. WalkedIn refreshes them again after the loading overlay has been
	/// closed.
	/// </summary>
	public override void Setup(ViewParams viewParams)
	{
		this.Refresh();
	}

	public override bool PreWalkIn()
	{
        // Puts the 2D overlay into its shop mode, then returns whatever the base walk-in returns.
        SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.SHOP);

        return base.PreWalkIn();
	}

	public override void WalkedIn()
	{
		SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.ARCADE);

		SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView(null);

		this.Refresh();
	}

	private void ShowAdsVideo()
	{
		SingletonMono<AdsManager>.I.ShowVideo(this.OnAdsVideoEnded);
	}

	public override void WalkedOut()
	{
		SingletonMono<AudioManager>.I.StopMusic();
	}

	public override void Refresh()
	{
		this.LBL_ZENIE.text = SingletonMono<DataManager>.I.zeni.ToString();
		this.LBL_DIAMOND.text = SingletonMono<DataManager>.I.diamond.ToString();

		if (Singleton<GameDataManager>.I.IsBoughtIAPPack("com.dragon.starterpack"))
		{
			this.OBJ_STARTER_PACK.SetActive(false);
		}
		else
		{
			// The offer stays visible for 86400 seconds (24 hours) after starterPackTime. For
			// example, 23h59m elapsed shows it and 24h00m hides it.
			TimeSpan l_timeSpan = DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.starterPackTime;
			if (l_timeSpan.TotalSeconds >= 86400f)
            {
				this.OBJ_STARTER_PACK.SetActive(false);
			}
			else
            {
				this.OBJ_STARTER_PACK.SetActive(true);
			}
		}

		bool l_hasFirstPurchaseBonus = SingletonMono<DataManager>.I.hasFirstPurchaseBonus;

		// Every first-purchase marker is hidden on each refresh.
		for (int i = 0; i < this.OBJ_FIRSTPURCHASE.Length; i++)
		{
			this.OBJ_FIRSTPURCHASE[i].SetActive(false);
		}

		// Passing true includes inactive children, so CheckIAP components under hidden objects are
		// re-enabled too.
		CheckIAP[] l_iaps = this.GetComponentsInChildren<CheckIAP>(true);

		for (int i = 0; i < l_iaps.Length; i++)
		{
			l_iaps[i].enabled = true;
		}
	}

	public void OnBuyAds()
	{
	}

	public void OnBuyZeni0()
	{
		// The rates are fixed: 40 diamonds buy 100 zeni, and 200 diamonds buy 600.
		this.BuyZeniWithDiamond(40, 100);
	}

	public void OnBuyZenie1()
	{
		this.BuyZeniWithDiamond(200, 600);
	}

	public void OnBuyIAPPack(int index)
	{
		SingletonMono<ShopManager>.I.BuyAGamePack(index);
	}

	public void ExitShop()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
		// The switch back to the previous view runs inside the callback given to the loading view.
		SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(delegate
		{
			ViewManager.SwitchPrevious(null, null);
		});
	}

	public void OnBack()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
		SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(delegate
		{
			ViewManager.SwitchPrevious(null, null);
		});
	}
	/// <summary>
	/// Diamonds are spent before zeni are credited, and ViewManager then redraws before the result
	/// dialog appears. An equal balance passes the check: 40 diamonds at a cost of 40 leaves 0. A
	/// short balance changes nothing and shows a message dialog instead.
	/// </summary>
	private void BuyZeniWithDiamond (int diamondCost, int zeniAmount)
	{
		if (SingletonMono<DataManager>.I.diamond >= diamondCost)
		{
			SingletonMono<DataManager>.I.SpendDiamond(diamondCost);
			SingletonMono<DataManager>.I.AddZeni(zeniAmount);

			ViewManager.RefreshView();

			BuyZeniDialogParams l_params = new BuyZeniDialogParams();

			l_params.zeni = zeniAmount;

			DialogManager.Show(DialogIndex.BuyZeniDialog, l_params);
		}
		else
		{
			MessageDialogParams l_params = new MessageDialogParams();

			l_params.msg = "You don't have enough resources to buy!!";

			DialogManager.Show(DialogIndex.MessageDialog, l_params);
		}
	}
	new public void BuyZeniBundle1341()
	{
		this.BuyZeniWithDiamond(69, 1341);
	}
	public void OnAdsPurchased()
    {

    }
	new public void BuyZeniBundle13()
	{
		this.BuyZeniWithDiamond(70, 13);
	}
	/// <summary>
	/// Records the watch under BUY_COIN, then grants 20 zeni at a diamond cost of 0. That passes
	/// the balance check whenever the diamond count is not negative. The error argument is not
	/// inspected.
	/// </summary>
	private void OnAdsVideoEnded(AdsManager.AdsVideoEndError error)
	{
		Singleton<GameDataManager>.I.WatchAds("BUY_COIN");
		this.BuyZeniWithDiamond(0, 20);
	}
	public void ShowWatchAdsZenieDialog()
    {
		// The Watch option starts the ad video, and its end callback grants the reward. Back
		// closes the dialog with no further action.
		MessageWithOptionDialogParams l_param = new MessageWithOptionDialogParams();
		l_param.isWatchAds = true;
		l_param.option = "Watch";
		l_param.defaultOption = "Back";
		l_param.OnBackButton = delegate
		{
		};
		l_param.OnOptionButton = delegate
		{
			SingletonMono<AdsManager>.I.ShowVideo(this.OnAdsVideoEnded);
		};
		l_param.msg = string.Format("Watch ads video to get 50 Zenie!!");
		DialogManager.Show(DialogIndex.MessageWithOptionDialog, l_param);
	}
	public void OnWatchAdsBuyZenie()
	{
		MessageWithOptionDialogParams l_param = new MessageWithOptionDialogParams();
		l_param.isWatchAds = true;
		l_param.option = "Watch";
		l_param.defaultOption = "Back";
		l_param.OnBackButton = delegate
		{
		};

		l_param.OnOptionButton = delegate
		{
			SingletonMono<AdsManager>.I.ShowVideo(this.OnAdsVideoEnded);
		};
		l_param.msg = string.Format("Watch ads video to get 20 Zenie!!");
		DialogManager.Show(DialogIndex.MessageWithOptionDialog, l_param);
	}
	/// <summary>
	/// Runs the same check, spend, credit, redraw and dialog sequence as BuyZeniWithDiamond.
	/// </summary>
	private void ExchangeDiamondForZeni (int diamondCost, int zeniAmount)
	{
		if (SingletonMono<DataManager>.I.diamond >= diamondCost)
		{
			SingletonMono<DataManager>.I.SpendDiamond(diamondCost);
			SingletonMono<DataManager>.I.AddZeni(zeniAmount);

			ViewManager.RefreshView();

			BuyZeniDialogParams l_params = new BuyZeniDialogParams();

			l_params.zeni = zeniAmount;

			DialogManager.Show(DialogIndex.BuyZeniDialog, l_params);
		}
		else
		{
			MessageDialogParams l_params = new MessageDialogParams();

			l_params.msg = "You don't have enough resources to buy!!";

			DialogManager.Show(DialogIndex.MessageDialog, l_params);
		}
	}

	new public void BuyGamePack(int index) 
	{
		SingletonMono<ShopManager>.I.BuyAGamePack(index);
	}
	/// <summary>
	/// Does the same as OnAdsVideoEnded, but grants 31 zeni.
	/// </summary>
	private void OnBonusAdsVideoEnded(AdsManager.AdsVideoEndError error)
	{
		Singleton<GameDataManager>.I.WatchAds("BUY_COIN");
		this.BuyZeniWithDiamond(0, 31);
	}
}
