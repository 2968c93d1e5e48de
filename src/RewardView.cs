/*
 * End-of-match results screen. Setup logs a win or lose tracking event, fills the currency labels,
 * and stores the Zeni reward and bonus in fields. It then picks the visible buttons: claim on a
 * win or on a survival loss that earned Zeni, and menu plus reborn on a defeat. It also bumps the
 * daily mission for the mode and may show a trial-fighter dialog. The claim, reborn and
 * ad-callback handlers read those fields, so they rely on Setup having run first. OnEnable and
 * OnDisable register and unregister the ad-availability callback that greys out the reborn button.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

public class RewardView : View
{
    public Text LBL_TITLE;
    public Text LBL_ZENIE;
    public Text LBL_DIAMOND;
    public Text LBL_REWARD;
    public Text LBL_BONUS;

    public GameObject BTN_CLAIM;
    public GameObject BTN_MAIN_MENU;
    public GameObject BTN_REBORN;
    public GameObject BTN_REBORN_DIAMOND;

    /// <summary>
    /// Filled by Setup; every payout path adds their sum, sometimes doubled.
    /// </summary>
    private int rewardAmount;
    private int bonus;

    private int rewardTimes = 2;
    private int rebornAdsTimes = 1;

    private void OnDisable()
    {
        // Pairs with the registration in OnEnable, so the ads manager holds the callback only
        // while this view is enabled.
        SingletonMono<AdsManager>.I.UnRegisterAdsAvailableCallback(UpdateAdsAvailiablity);
    }

    public void OnMainMenu()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        SingletonMono<GameManager>.I.ClearToMenu();
        SingletonMono<InGameManager>.I.ChangeScene();

        // After a loss the interstitial is shown here; after a win it is shown in WalkedIn
        // instead.
        if (!Singleton<GameDataManager>.I.IsBoughtIAPPack("com.dragon.removeads") && !SingletonMono<GameManager>.I.isWin)
        {
            SingletonMono<AdsManager>.I.ShowInterstitial();
        }
    }

    public override void Setup(ViewParams viewParams)
    {
        if (SingletonMono<GameManager>.I.isWin)
            SingletonMono<TrackingManager>.I.TrackEvent("WIN_MODE_" + SingletonMono<GameManager>.I.gameMode.ToString());
        else
            SingletonMono<TrackingManager>.I.TrackEvent("LOSE_MODE_" + SingletonMono<GameManager>.I.gameMode.ToString());

        SingletonMono<InGameGUI>.I.HideAll();
        LBL_ZENIE.text = SingletonMono<DataManager>.I.zeni.ToString();
        LBL_DIAMOND.text = SingletonMono<DataManager>.I.diamond.ToString();

        if (SingletonMono<GameManager>.I.isWin)
        {
            // The rating dialog opens when the counter is 0, 3, 6 or 9; once it reaches 12 it is
            // no longer incremented or saved.
            if (SingletonMono<DataManager>.I.saveData.ratingCounter < 12)
            {
                if (SingletonMono<DataManager>.I.saveData.ratingCounter % 3 == 0)
                    DialogManager.Show(DialogIndex.RatingDialog);

                SingletonMono<DataManager>.I.saveData.ratingCounter++;
                SingletonMono<DataManager>.I.SaveGameData();
            }

            LBL_TITLE.text = "YOU WIN";
            // prefect win bonus detect
            if (SingletonMono<GameManager>.I.isPrefectWin)
            {
                // A perfect win adds a flat 5 Zeni; other wins add none.
                bonus = 5;
            }
            else
            {
                bonus = 0;
            }

            rewardAmount = SingletonMono<GameManager>.I.GetZenieReward();

            // buffgold doubles both parts: a reward of 40 with the perfect bonus of 5 becomes 80
            // and 10, so a plain claim pays 90.
            if (SingletonMono<DataManager>.I.saveData.buffgold)
            {
                bonus = bonus * 2;
                rewardAmount = rewardAmount * 2;
            }

            LBL_REWARD.text = string.Format("x{0}", rewardAmount);
            LBL_BONUS.text = string.Format("x{0}", bonus);

            BTN_MAIN_MENU.SetActive(false);
            BTN_REBORN.SetActive(false);
            BTN_REBORN_DIAMOND.SetActive(false);
            BTN_CLAIM.SetActive(true);
        }
        else
        {
            // On a loss the bonus comes from GameManager.totalBonus instead of the perfect-win
            // rule.
            bonus = SingletonMono<GameManager>.I.totalBonus;

            rewardAmount = SingletonMono<GameManager>.I.GetZenieReward();

            if (SingletonMono<DataManager>.I.saveData.buffgold)
            {
                bonus = bonus * 2;
                rewardAmount = rewardAmount * 2;
            }

            // A survival loss that still earned Zeni is shown as a claimable result; any other
            // loss, including survival with zero reward, shows DEFEAT with x0 labels and no claim
            // button.
            if (SingletonMono<GameManager>.I.gameMode == GameMode.SURVIVAL && rewardAmount != 0)
            {
                LBL_TITLE.text = "RESULT";
                LBL_REWARD.text = string.Format("x{0}", rewardAmount);
                LBL_BONUS.text = string.Format("x{0}", bonus);
                BTN_CLAIM.SetActive(true);
                BTN_MAIN_MENU.SetActive(false);
                BTN_REBORN.SetActive(false);
                BTN_REBORN_DIAMOND.SetActive(false);
            }
            else
            {
                LBL_TITLE.text = "DEFEAT";
                LBL_REWARD.text = "x0";
                LBL_BONUS.text = "x0";
                BTN_CLAIM.SetActive(false);
                BTN_MAIN_MENU.SetActive(true);

                // Both reborn buttons show only while RebornCounter is below sMaxReborn.
                if (SingletonMono<InGameManager>.I.RebornCounter < InGameManager.sMaxReborn)
                {
                    BTN_REBORN_DIAMOND.SetActive(true);
                    BTN_REBORN.SetActive(true);
                }
                else
                {
                    BTN_REBORN_DIAMOND.SetActive(false);
                    BTN_REBORN.SetActive(false);
                }
            }
        }

        // STORY counts toward the arcade mission; modes not listed here add nothing.
        if (SingletonMono<GameManager>.I.gameMode == GameMode.STORY)
        {
            SingletonMono<DataManager>.I.UpdateDailyMission(MissionName.ARCADEGAMEMODE, 1);
        }
        else if (SingletonMono<GameManager>.I.gameMode == GameMode.VERSUS)
        {
            SingletonMono<DataManager>.I.UpdateDailyMission(MissionName.VERSUSGAMEMODE, 1);
        }
        else if (SingletonMono<GameManager>.I.gameMode == GameMode.SURVIVAL)
        {
            SingletonMono<DataManager>.I.UpdateDailyMission(MissionName.SURVIVALGAMEMODE, 1);
        }

        // Called directly so the reborn button's grey state matches current video availability
        // before any callback arrives; the bool argument is not read.
        UpdateAdsAvailiablity(false);

        // trial fighter
        var fighterDataList = ConfigDataManager.configFighter.records;
        int fighterIndex = SingletonMono<GameManager>.I.player;

        // For a fighter that is not unlocked, the first shop pack listing its name sets the dialog
        // offset: a name in Pack3_Fighters gives packIndex 2 and shows TrialFightDialog + 2. A
        // name in no pack gets the message dialog instead.
        if(!SingletonMono<DataManager>.I.IsUnlockCharacter(fighterDataList[fighterIndex].name))
        {
            int packIndex = -1;

            if (Array.Exists(ShopManager.Pack1_Fighters, x => x == fighterDataList[fighterIndex].name))
            {
                packIndex = 0;
            }
            else if (Array.Exists(ShopManager.Pack2_Fighters, x => x == fighterDataList[fighterIndex].name))
            {
                packIndex = 1;
            }
            else if (Array.Exists(ShopManager.Pack3_Fighters, x => x == fighterDataList[fighterIndex].name))
            {
                packIndex = 2;
            }
            else if (Array.Exists(ShopManager.Pack4_Fighters, x => x == fighterDataList[fighterIndex].name))
            {
                packIndex = 3;
            }

            if (packIndex >= 0)
            {
                // Stays true until WalkedOut clears it.
                RewardView.TRIAL_PROMO = true;
                DialogManager.Show(DialogIndex.TrialFightDialog + packIndex);
            }
            else
            {
                MessageDialogParams param = new MessageDialogParams();
                param.msg = "Come back tomorrow for more trial fighters!";
                DialogManager.Show(DialogIndex.MessageDialog, param);
            }
        }
    }

    public override void WalkedIn()
    {
        // Wins show the interstitial on entry, before base.WalkedIn runs.
        if (!Singleton<GameDataManager>.I.IsBoughtIAPPack("com.dragon.removeads") && SingletonMono<GameManager>.I.isWin)
        {
            SingletonMono<AdsManager>.I.ShowInterstitial();
        }

        base.WalkedIn();
    }

    /// <summary>
    /// Static, so it is shared across instances and readable by other code while this view is up.
    /// </summary>
    public static bool TRIAL_PROMO = false;

    public override void WalkedOut()
    {
        RewardView.TRIAL_PROMO = false;
        base.WalkedOut();
    }

    public void OnReplay()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);

        // Versus uses its own reset; every other mode uses ResetNewMatch before the scene change.
        if (SingletonMono<GameManager>.I.gameMode == GameMode.VERSUS)
            SingletonMono<GameManager>.I.ResetVernusMatch();
        else
            SingletonMono<GameManager>.I.ResetNewMatch();

        SingletonMono<InGameManager>.I.ChangeScene();
    }

    /// <summary>
    /// Used as the back action of OnClaim's dialog, so declining the video pays the undoubled sum.
    /// </summary>
    private void CollectReward()
    {
        SingletonMono<DataManager>.I.AddZeni(rewardAmount + bonus);
        SingletonMono<GameManager>.I.ClearToMenu();
        SingletonMono<InGameManager>.I.ChangeScene();
    }

    public void OnRebornDiamond()
    {
        // A diamond reborn costs 5; with fewer, only a message is shown and nothing is spent.
        if (SingletonMono<DataManager>.I.diamond < 5)
        {
            MessageDialogParams param = new MessageDialogParams();
            param.msg = "Don't have enought diamond!!";
            DialogManager.Show(DialogIndex.MessageDialog, param);
        }
        else
        {
            SingletonMono<DataManager>.I.SpendDiamond(5);
            ViewManager.SwitchView(ViewIndex.EmptyView);
            // The diamond reborn passes 0.5 to Reborn, while the ad reborn passes 0.2.
            SingletonMono<InGameManager>.I.Reborn(0.5f);
        }
    }

    private void OnAdError(AdsManager.AdsVideoEndError error)
    {
        // Runs when the double-reward video ends with any status. Only AdsVideoEndError.None
        // doubles the payout, so 40 + 5 pays 90; any other status still pays the plain 45.
        int multi = 1;

        if (error == AdsManager.AdsVideoEndError.None)
        {
            multi = 2;
            SingletonMono<DataManager>.I.ViewRewaredAds();
            Singleton<GameDataManager>.I.WatchAds("DOUBLE_REWARD_GAME");
        }

        SingletonMono<DataManager>.I.AddZeni((rewardAmount + bonus) * multi);
        SingletonMono<GameManager>.I.ClearToMenu();
        SingletonMono<InGameManager>.I.ChangeScene();
    }

    public void OnClaim()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);

        // The double-reward offer appears only while fewer than 20 rewarded videos are recorded
        // and a video is available; otherwise the sum is paid at once.
        if (SingletonMono<DataManager>.I.saveData.rewardVideoView < 20 && SingletonMono<AdsManager>.I.IsVideoAvaiable())
        {
            int reward = rewardAmount + bonus;

            MessageWithOptionDialogParams param = new MessageWithOptionDialogParams();
            param.option = "Watch";
            param.defaultOption = "Claim";
            param.OnBackButton = CollectReward;
            param.OnOptionButton = delegate
            {
                SingletonMono<AdsManager>.I.ShowVideo(OnAdError);
            };
            // The message shows the undoubled sum, for example "(45x2 Zeni)".
            param.msg = string.Format("Watch ads to x2 your reward ({0}x2 Zeni)!!", reward);
            DialogManager.Show(DialogIndex.MessageWithOptionDialog, param);
        }
        else
        {
            int reward = rewardAmount + bonus;

            SingletonMono<DataManager>.I.AddZeni(reward);
            SingletonMono<GameManager>.I.ClearToMenu();
            SingletonMono<InGameManager>.I.ChangeScene();
        }
    }

    private void OnEnable()
    {
        SingletonMono<AdsManager>.I.RegisterAdsAvailableCallback(UpdateAdsAvailiablity);
    }

    private void UpdateAdsAvailiablity(bool value)
    {
        var isAvailable = SingletonMono<AdsManager>.I.IsVideoAvaiable();
        // A null material restores the button's default look. When no video is ready, the global
        // greyscale material is applied, but the button stays clickable and OnReborn checks again.
        BTN_REBORN.GetComponent<Button>().image.material = isAvailable ? null : SingletonMono<GlobalGUI>.I.GrayscaleMaterial;
    }

    public void OnReborn()
    {
        // Same 20-view cap and availability check as OnClaim, needed here because a greyed button
        // can still be pressed.
        if (SingletonMono<DataManager>.I.saveData.rewardVideoView >= 20 || !SingletonMono<AdsManager>.I.IsVideoAvaiable())
        {
            MessageDialogParams param = new MessageDialogParams();
            param.msg = "Ads not available! Please come back later!";
            DialogManager.Show(DialogIndex.MessageDialog, param);
        }
        else
        {
            // The view is switched away before the video plays, so a video that ends with an error
            // leaves the match through OnMainMenu.
            ViewManager.SwitchView(ViewIndex.EmptyView);

            bool available = SingletonMono<AdsManager>.I.ShowVideo((status) =>
            {
                if (status == AdsManager.AdsVideoEndError.None)
                {
                    Singleton<GameDataManager>.I.WatchAds("REBORN");
                    SingletonMono<DataManager>.I.ViewRewaredAds();
                    SingletonMono<DataManager>.I.UpdateDailyMission(MissionName.REBORNGAMEMODE, 1);
                    SingletonMono<InGameManager>.I.Reborn(0.2f);
                }
                else
                {
                    OnMainMenu();
                }
            });

            // If ShowVideo returns false, the same not-available message is shown after the view
            // has already switched.
            if (!available)
            {
                MessageDialogParams param = new MessageDialogParams();
                param.msg = "Ads not available! Please come back later!";
                DialogManager.Show(DialogIndex.MessageDialog, param);
            }
        }
    }
}
