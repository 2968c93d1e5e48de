/*
 * Lets the player arm up to three pre-match boosters (index 0 power, 1 HP, 2 ki) and then start
 * the match. Setup clears the boosterUse flags for each opening. AdsBoost either arms a booster
 * that saved stock can cover or offers a rewarded video that adds three to that stock. OnNext
 * spends one stock for each armed booster and sets the matching GameManager flags before OnPlay.
 * UpdateBoosterImage redraws counts, greyscale and button labels from boosterUse and save data
 * after each change; arming never spends stock, only OnNext does.
 */
using Function;
using Platform.GameData;
using Platform.GameData.SaveData;
using Platform.GarveNo.Analytic;
using UnityEngine;
using UnityEngine.UI;

public class BoosterDialog : BaseDialog
{
	/// <summary>
	/// boostType must be 0, 1 or 2, since it first indexes the three-slot boosterUse array.
	/// </summary>
	public void AdsBoost(int boostType)
	{
		// A booster already armed for this opening is left alone, so repeated taps neither re-arm
		// it nor open the ad prompt.
		if (this.boosterUse[boostType])
		{
			return;
		}
		// With stock for the chosen type, only the flag is set; the stock count is decremented
		// later in OnNext.
		if ((boostType == 0 && SingletonMono<DataManager>.I.saveData.boostPower > 0) || (boostType == 1 && SingletonMono<DataManager>.I.saveData.boostHp > 0) || (boostType == 2 && SingletonMono<DataManager>.I.saveData.boostKi > 0))
		{
			this.boosterUse[boostType] = true;
			this.UpdateBoosterImage();
			return;
		}
		// Captured by the prompt and video callbacks below, which run only after the prompt has
		// been shown and answered.
		int cacheValue = boostType;
		MessageWithOptionDialogParams messageWithOptionDialogParams = new MessageWithOptionDialogParams();
		messageWithOptionDialogParams.option = "Watch";
		messageWithOptionDialogParams.defaultOption = "No";
		messageWithOptionDialogParams.OnOptionButton = delegate()
		{
			// The Watch option refuses when the saved reward-video counter is at 20 or more or no
			// video is available, and shows a message instead of an ad.
			if (SingletonMono<DataManager>.I.saveData.rewardVideoView >= 20 || !SingletonMono<AdsManager>.I.IsVideoAvaiable())
			{
				MessageDialogParams messageDialogParams = new MessageDialogParams();
				messageDialogParams.msg = "Ads not available! Please come back later!";
				DialogManager.Show(DialogIndex.MessageDialog, messageDialogParams);
				return;
			}
			// A false return from ShowVideo means no video started, which gets the same message;
			// the reward is granted only from the end callback.
			if (!SingletonMono<AdsManager>.I.ShowVideo(delegate(AdsManager.AdsVideoEndError status)
			{
				// Only a view that ends with no error grants the reward, and any other status
				// changes nothing. Example: watching for HP adds 3 to boostHp, so a stock of 0
				// becomes 3 and the slot label turns to USE, but the booster is not armed by this.
				if (status == AdsManager.AdsVideoEndError.None)
				{
					Singleton<GameDataManager>.I.WatchAds("BOOSTER");
					if (cacheValue == 0)
					{
						SingletonMono<DataManager>.I.saveData.boostPower += 3;
						Singleton<GameDataManager>.I.TrackingUseBooster("POWER", SingletonMono<GameManager>.I.gameMode.ToString());
					}
					else if (cacheValue == 1)
					{
						SingletonMono<DataManager>.I.saveData.boostHp += 3;
						Singleton<GameDataManager>.I.TrackingUseBooster("HP", SingletonMono<GameManager>.I.gameMode.ToString());
					}
					else
					{
						SingletonMono<DataManager>.I.saveData.boostKi += 3;
						Singleton<GameDataManager>.I.TrackingUseBooster("KI", SingletonMono<GameManager>.I.gameMode.ToString());
					}
					// The view is counted and the game saved after the stock change, so the new
					// stock is persisted along with it.
					SingletonMono<DataManager>.I.ViewRewaredAds();
					SingletonMono<DataManager>.I.SaveGameData();
					this.UpdateBoosterImage();
				}
			}))
			{
				MessageDialogParams messageDialogParams2 = new MessageDialogParams();
				messageDialogParams2.msg = "Ads not available! Please come back later!";
				DialogManager.Show(DialogIndex.MessageDialog, messageDialogParams2);
			}
		};
		// The prompt promises 3 matches, matching the += 3 grant in the video callback.
		if (cacheValue == 0)
		{
			messageWithOptionDialogParams.msg = string.Format("Watch ads to boost 30% DMG for {0} matchs!!", 3);
		}
		else if (cacheValue == 1)
		{
			messageWithOptionDialogParams.msg = string.Format("Watch ads to boost 50% HP for {0} matchs!!", 3);
		}
		else
		{
			messageWithOptionDialogParams.msg = string.Format("Watch ads to have FULL KI for {0} matchs!!", 3);
		}
		DialogManager.Show(DialogIndex.MessageWithOptionDialog, messageWithOptionDialogParams);
	}

	/// <summary>
	/// Assumes BoosterImage and boosterUse have at least as many entries as BoosterUseText, and
	/// that three remaining-count labels exist. An unarmed slot is drawn with the shared grayscale
	/// material and an armed one with none. The label reads USED when the slot is armed, USE when
	/// it has stock, and the watch-ads prompt when stock is zero or below.
	/// </summary>
	private void UpdateBoosterImage()
	{
		this.BoosterRemainText[0].text = "Remain: " + SingletonMono<DataManager>.I.saveData.boostPower;
		this.BoosterRemainText[1].text = "Remain: " + SingletonMono<DataManager>.I.saveData.boostHp;
		this.BoosterRemainText[2].text = "Remain: " + SingletonMono<DataManager>.I.saveData.boostKi;
		for (int i = 0; i < this.BoosterUseText.Length; i++)
		{
			this.BoosterImage[i].material = ((!this.boosterUse[i]) ? SingletonMono<GlobalGUI>.I.GrayscaleMaterial : null);
			if (this.boosterUse[i])
			{
				this.BoosterUseText[i].text = "USED";
			}
			else if (i == 0)
			{
				this.BoosterUseText[i].text = ((SingletonMono<DataManager>.I.saveData.boostPower <= 0) ? "WATCH ADS\nFor Free Booster" : "USE");
			}
			else if (i == 1)
			{
				this.BoosterUseText[i].text = ((SingletonMono<DataManager>.I.saveData.boostHp <= 0) ? "WATCH ADS\nFor Free Booster" : "USE");
			}
			else if (i == 2)
			{
				this.BoosterUseText[i].text = ((SingletonMono<DataManager>.I.saveData.boostKi <= 0) ? "WATCH ADS\nFor Free Booster" : "USE");
			}
		}
	}

	public void OnBack()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		DialogManager.Hide();
	}

	/// <summary>
	/// Every opening starts with no booster armed, so choices do not carry over from a previous
	/// opening.
	/// </summary>
	public override void Setup(DialogParams dialogParams)
	{
		this.boosterUse[0] = false;
		this.boosterUse[1] = false;
		this.boosterUse[2] = false;
		this.UpdateBoosterImage();
	}

	public void OnNext()
	{
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		// All three GameManager flags are cleared first, so boosts from a previous match never
		// carry into this one.
		SingletonMono<GameManager>.I.BoostPower = false;
		SingletonMono<GameManager>.I.BoostHp = false;
		SingletonMono<GameManager>.I.BoostKi = false;
		// In training mode nothing is spent: armed boosters keep their stock and no boost flag is
		// set.
		if (SingletonMono<GameManager>.I.gameMode != GameMode.TRANING)
		{
			// Stock is checked again before the decrement, so it cannot go below zero here.
			// Example: with boostPower 2 and power armed, boostPower becomes 1 and BoostPower is
			// true.
			if (this.boosterUse[0] && SingletonMono<DataManager>.I.saveData.boostPower > 0)
			{
				SingletonMono<DataManager>.I.saveData.boostPower--;
				SingletonMono<GameManager>.I.BoostPower = true;
			}
			if (this.boosterUse[1] && SingletonMono<DataManager>.I.saveData.boostHp > 0)
			{
				SingletonMono<DataManager>.I.saveData.boostHp--;
				SingletonMono<GameManager>.I.BoostHp = true;
			}
			if (this.boosterUse[2] && SingletonMono<DataManager>.I.saveData.boostKi > 0)
			{
				SingletonMono<DataManager>.I.saveData.boostKi--;
				SingletonMono<GameManager>.I.BoostKi = true;
			}
		}
		SingletonMono<GameManager>.I.OnPlay();
		DialogManager.Hide();
	}

	public void OnBuyBoosterIAP()
	{
		SingletonMono<ShopManager>.I.BuyAGamePack(19);
	}

	public Text[] BoosterRemainText;

	public Text[] BoosterUseText;

	public Image[] BoosterImage;

	/// <summary>
	/// Armed state for this opening, indexed by booster type; reset in Setup and read by
	/// UpdateBoosterImage and OnNext.
	/// </summary>
	private bool[] boosterUse = new bool[3];
}
