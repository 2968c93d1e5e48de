/*
 * Shows the end-of-match screen in a tournament and lets a losing player revive, either with a
 * rewarded video or for 5 diamonds, or move on. Setup fills the texts, toggles the revive buttons
 * and rebinds all three button handlers. Moving on goes through Tournament(), which reports the
 * result to TournamentManager and changes scene; it is also the fallback when a rewarded video
 * does not complete. The ad button's material follows video availability through a callback
 * registered only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
public class TournamentRewardView : View
{
    public Button TournamentButton;
    public Button RebornAdsButton;
    public Button RebornDiamondButton;
    public Text RoundText;
    public Text DiamondText;
    public Text TitleText;
    public override void Setup(ViewParams viewParams)
    {
        SingletonMono<InGameGUI>.I.HideAll();
        // GetRound is zero-based, so 1 is added for display: round 0 shows "Tournament Round 1".
        RoundText.text = string.Format("Tournament Round {0}", Singleton<TournamentManager>.I.GetRound() + 1);
        DiamondText.text = SingletonMono<DataManager>.I.diamond.ToString();
        TitleText.text = SingletonMono<GameManager>.I.isWin ? "YOU WIN" : "YOU LOSE";
        // Revive options appear only after a loss and while InGameManager's RebornCounter is below
        // 1.
        if (!SingletonMono<GameManager>.I.isWin && SingletonMono<InGameManager>.I.RebornCounter < 1)
        {
            RebornAdsButton.gameObject.SetActive(true);
            RebornDiamondButton.gameObject.SetActive(true);
        }
        else
        {
            RebornAdsButton.gameObject.SetActive(false);
            RebornDiamondButton.gameObject.SetActive(false);
        }
        TournamentButton.onClick.RemoveAllListeners();
        TournamentButton.onClick.AddListener(delegate
        {
            SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
            Tournament();
        });

        RebornAdsButton.onClick.RemoveAllListeners();
        RebornAdsButton.onClick.AddListener(delegate
        {
            OnReborn();
        });

        RebornDiamondButton.onClick.RemoveAllListeners();
        RebornDiamondButton.onClick.AddListener(delegate
        {
            OnRebornDiamond();
        });

        // Sets the ad button's first look; the argument is ignored because adsAvailable queries
        // AdsManager itself.
        adsAvailable(false);
    }

    private void Tournament()
    {
        // Reports the win or loss to the tournament before clearing game state and changing scene;
        // an interstitial follows unless the checked in-app pack has been bought.
        Singleton<TournamentManager>.I.PlayerEndGame(SingletonMono<GameManager>.I.isWin);
        SingletonMono<GameManager>.I.ClearToTournament();
        SingletonMono<InGameManager>.I.ChangeScene();
        if (!Singleton<GameDataManager>.I.IsBoughtIAPPack("com.dragon.removeads"))
        {
            SingletonMono<AdsManager>.I.ShowInterstitial();
        }
    }

    public void OnReborn()
    {
        // Refuses when the saved rewarded-video count has reached 20 or no video is ready, showing
        // a message and keeping this view.
        if (SingletonMono<DataManager>.I.saveData.rewardVideoView >= 20 || !SingletonMono<AdsManager>.I.IsVideoAvaiable())
        {
            var mParam = new MessageDialogParams();
            mParam.msg = "Ads not available! Please come back later!";
            DialogManager.Show(DialogIndex.MessageDialog, mParam);
            return;
        }

        // Switches to EmptyView before the video plays, and the outcome arrives in rv; if
        // ShowVideo reports failure, a message is shown.
        ViewManager.SwitchView(ViewIndex.EmptyView);
        var success = SingletonMono<AdsManager>.I.ShowVideo(rv);
        if (!success)
        {
            var mParam = new MessageDialogParams();
            mParam.msg = "Ads not available! Please come back later!";
            DialogManager.Show(DialogIndex.MessageDialog, mParam);
        }
    }

    public void OnRebornDiamond()
    {
        // Needs at least 5 diamonds; on success it spends 5 and revives with 0.5f, while the ad
        // revive passes 0.2f.
        if (SingletonMono<DataManager>.I.diamond < 5)
        {
            var mParam = new MessageDialogParams();
            mParam.msg = "Don't have enought diamond!!";
            DialogManager.Show(DialogIndex.MessageDialog, mParam);
        }
        else
        {
            SingletonMono<DataManager>.I.SpendDiamond(5);
            ViewManager.SwitchView(ViewIndex.EmptyView);
            SingletonMono<InGameManager>.I.Reborn(0.5f);
        }
    }

    private void rv(AdsManager.AdsVideoEndError status)
    {
        // A completed video (None) logs the ad view, advances daily mission 4 by 1 and revives;
        // any other status ends the match through Tournament(), keeping the loss.
        if (status == AdsManager.AdsVideoEndError.None)
        {
            Singleton<GameDataManager>.I.WatchAds("REBORN");
            SingletonMono<DataManager>.I.ViewRewaredAds();
            SingletonMono<DataManager>.I.UpdateDailyMission(4, 1);
            SingletonMono<InGameManager>.I.Reborn(0.2f);
        }
        else
        {
            Tournament();
        }
    }

    /// <summary>
    /// Paired with OnDisable, so AdsManager holds this callback only while the view is enabled.
    /// </summary>
    void OnEnable()
    {
        SingletonMono<AdsManager>.I.RegisterAdsAvailableCallback(adsAvailable);
    }

    void OnDisable()
    {
        SingletonMono<AdsManager>.I.UnRegisterAdsAvailableCallback(adsAvailable);
    }

    void adsAvailable(bool val)
    {
        var available = SingletonMono<AdsManager>.I.IsVideoAvaiable();
        RebornAdsButton.GetComponent<Button>().image.material = available ? null : SingletonMono<GlobalGUI>.I.GrayscaleMaterial;
    }

    public override void WalkedIn()
    {
        // After a win, an interstitial shows on entry unless the checked in-app pack has been
        // bought.
        if (!Singleton<GameDataManager>.I.IsBoughtIAPPack("com.dragon.removeads") && SingletonMono<GameManager>.I.isWin)
        {
            SingletonMono<AdsManager>.I.ShowInterstitial();
        }
        base.WalkedIn();
    }
}
