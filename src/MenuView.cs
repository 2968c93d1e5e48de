/*
 * Runs the main menu screen. On Setup it prepares daily reward and save state and starts
 * once-a-second countdowns for the daily login reward and the free casino spin. It hides the
 * starter pack button once that pack is bought or a day has passed, and after a game has been
 * played it opens the daily reward popup or promotes a random unbought pack. Button handlers play
 * a sound and either open a dialog or switch views through the global loading overlay. The static
 * MAINMENU_ACTIVE flag is raised in WalkedIn and lowered in WalkedOut.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuView : View
{
    //MiniGame

    public DailyTaskPanel OBJ_DAILY_TASK_PANEL;
    public GameObject OBJ_DAILY_TASK_NOTE;
    public Text LBL_DAILY_LOGIN_TIME;
    public GameObject OBJ_DAILY_LOGIN_NOTE;
    public Text LBL_CASINO_TIME;    
    public GameObject OBJ_CASINO_NOTE;
    public UnityEngine.UI.Button BTN_STARTER_PACK;
    public UnityEngine.UI.Button BTN_PACK_1;
    public UnityEngine.UI.Button BTN_PACK_2;
    public UnityEngine.UI.Button BTN_PACK_3;
    public UnityEngine.UI.Button BTN_PACK_4;
    public UnityEngine.UI.Button BTN_PACK_50;
    public UnityEngine.UI.Button BTN_PACK_ALL;
    public UnityEngine.UI.Button NOEL_GIFT;

    /// <summary>
    /// Static, so it is shared by every MenuView; it is true from WalkedIn until WalkedOut.
    /// </summary>
    public static bool MAINMENU_ACTIVE = false;
    /// <summary>
    /// Tracks whether the daily task panel is open; Setup resets it to false and OnDailyMission
    /// flips it.
    /// </summary>
    private bool ballShow = false;

    public override void Refresh()
    {
        base.Refresh();

        // Hides the starter pack button when the pack is bought or when at least 86400 seconds
        // (1*24*60*60) have passed since starterPackTime; nothing here shows it again.
        if (Singleton<GameDataManager>.I.IsBoughtIAPPack("com.dragon.starterpack") || DateTimeHelper.GetTimeNow().Subtract(SingletonMono<DataManager>.I.saveData.starterPackTime).TotalSeconds >= 1 * 24 * 60 * 60)
        {
            BTN_STARTER_PACK.gameObject.SetActive(false);
        }
        // Passing true also finds CheckIAP components on inactive children, so every one of them
        // is enabled.
        CheckIAP[] checkIap = gameObject.GetComponentsInChildren<CheckIAP>(true);
        for (int i = 0; i < checkIap.Length; i++)
        {
            checkIap[i].enabled = true;
        }
        // The Noel gift button stays visible only until the gift is claimed.
        NOEL_GIFT.gameObject.SetActive(!Singleton<NoelGiftManager>.I.IsClaimedGift());
    }

  
    #region USER INTERFACE

    public void OnStartGame()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        // The view switch is passed as a callback to the loading overlay, so it happens only when
        // the overlay calls it back.
        SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(() => ViewManager.SwitchView(ViewIndex.SelectModeView));
    }

    public void OnShop()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(() => ViewManager.SwitchView(ViewIndex.ShopView));
    }


    public void OnSetting()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(() => ViewManager.SwitchView(ViewIndex.SettingView));
    }

    public void OnHowToPlay()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(() => ViewManager.SwitchView(ViewIndex.TutorialView));

    }
    public void OnAdsAchievement()
    {
        DialogManager.Show(DialogIndex.AchievementDialog);
    }
    public void OnNoelGift()
    {
        DialogManager.Show(DialogIndex.NoelGiftDialog);
    }
    public void OnRemoveAds()
    {
        SingletonMono<ShopManager>.I.BuyAGamePack(20);
    }
    public void ShowPremium()
    {
        DialogManager.Show(DialogIndex.PremiumVersionDialog);
    }
    public void OnNewFighterPack(int index)
    {
        // Maps index by offset from BuyNewFighterPackD1, so index 0 opens that dialog; this relies
        // on the following DialogIndex values being consecutive.
        DialogManager.Show((DialogIndex)((int)DialogIndex.BuyNewFighterPackD1 + index));
    }

    private IEnumerator PromoCountDown(string promoPack)
    {
        // The promo dialog appears one second after Setup starts this coroutine.
        yield return new WaitForSeconds(1f);
        if (promoPack != null)
        {
            // An id that matches no case opens no dialog.
            switch (promoPack)
            {
                case "com.dragon.starterpack":
                    BuyStarterPackDialogParams starterPackDialogParams = new BuyStarterPackDialogParams();
                    DialogManager.Show(DialogIndex.BuyStarterPackDialog, starterPackDialogParams);
                    break;
                case "com.dragon.fighter_pack.1":
                    DialogParams buyFighterPack1DialogParams = new DialogParams();
                    DialogManager.Show(DialogIndex.BuyFighterPack1Dialog, buyFighterPack1DialogParams);
                    break;
                case "com.dragon.fighter_pack.2":
                    DialogParams buyFighterPack2DialogParams = new DialogParams();
                    DialogManager.Show(DialogIndex.BuyFighterPack2Dialog, buyFighterPack2DialogParams);
                    break;
                case "com.dragon.fighter_pack.3":
                    DialogParams buyFighterPack3DialogParams = new DialogParams();
                    DialogManager.Show(DialogIndex.BuyFighterPack3Dialog, buyFighterPack3DialogParams);
                    break;
                case "com.dragon.fighter_pack.4":
                    DialogParams buyFighterPack4DialogParams = new DialogParams();
                    DialogManager.Show(DialogIndex.BuyFighterPack4Dialog, buyFighterPack4DialogParams);
                    break;
                case "com.dragon.fighter_pack.50":
                    DialogParams buyFighterPack50DialogParams = new DialogParams();
                    DialogManager.Show(DialogIndex.BuyFighterPack50Dialog, buyFighterPack50DialogParams);
                    break;
                case "com.dragon.fighter_pack.all":
                    DialogParams buyFighterPackAllDialogParams = new DialogParams();
                    DialogManager.Show(DialogIndex.BuyFighterPackAllDialog, buyFighterPackAllDialogParams);
                    break;
                case "com.dragon.fighter_pack.5":
                    DialogParams buyFighterPack5DialogParams = new DialogParams();
                    DialogManager.Show(DialogIndex.BuyFighterPack5Dialog, buyFighterPack5DialogParams);
                    break;
            }            
        }
    }

    private IEnumerator DailyLoginCountdown()
    {
        // The note stays hidden while the reward is still counting down.
        OBJ_DAILY_LOGIN_NOTE.SetActive(false);
        do
        {
            // Each second the label shows the time left until 23:59:59.999 today, and the loop
            // keeps going while the current day-of-month equals the saved dayLogin.
            int seconds = GetSecondLeftInDay();
            LBL_DAILY_LOGIN_TIME.text = GetFormatedTime(seconds);
            yield return new WaitForSeconds(1f);
        }
        while (DateTimeHelper.GetTimeNow().Day == SingletonMono<DataManager>.I.saveData.dayLogin);
        yield return null;
        // Once the day changes, the note and the "CAN CLAIM" text show that the reward is ready.
        OBJ_DAILY_LOGIN_NOTE.SetActive(true);
        LBL_DAILY_LOGIN_TIME.text = "CAN CLAIM";
    }

    private string GetFormatedTime(int seconds)
    {
        // Splits seconds into h:m:s, for example 3725 gives 01:02:05; hours do not wrap, so 90000
        // gives 25:00:00.
        int second = seconds % 60;
        int minute = (seconds / 60) % 60;
        int hour = seconds / 3600;
        return string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);
    }

    private int GetSecondLeftInDay()
    {
        System.DateTime timeNow = DateTimeHelper.GetTimeNow();
        // Targets the last millisecond of today; at 23:00:00 the difference is 3599.999 seconds
        // and the int cast truncates it to 3599.
        System.DateTime timeTomorrow = new System.DateTime(timeNow.Year, timeNow.Month, timeNow.Day, 23, 59, 59, 999);
        return (int)(timeTomorrow - timeNow).TotalSeconds;
    }

    #endregion

    //MiniGame
    private void UpdateDailyLoginRemain()
    {
        // A day-of-month different from the saved login day means the reward can be claimed now.
        if (DateTimeHelper.GetTimeNow().Day != SingletonMono<DataManager>.I.saveData.dayLogin)
        {
            OBJ_DAILY_LOGIN_NOTE.SetActive(true);
            LBL_DAILY_LOGIN_TIME.text = "CAN CLAIM";            
        }
        else
        {
            // Started by name so that StopCoroutine("DailyLoginCountdown") in WalkedOut can stop
            // it.
            StartCoroutine("DailyLoginCountdown");
        }        
    }
    public void OnDailyLoginReward()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        int timeDay = DateTimeHelper.GetTimeNow().Day;
        // Claims only when the day differs from dayLogin; the current day is handed to
        // UpdateLoginReward. The label is refreshed afterwards in either case.
        if(timeDay != SingletonMono<DataManager>.I.saveData.dayLogin)
        {
            SingletonMono<DataManager>.I.UpdateLoginReward(timeDay);
            DialogManager.Show(DialogIndex.DailyLoginDialog);
        }
        UpdateDailyLoginRemain();        
    }

    public void OnDailyMission()
    {
        // Each call flips the panel between open (click sound) and closed (back sound); the badge
        // is hidden either way.
        ballShow = !ballShow;
        if (ballShow)
        {
            SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
            OBJ_DAILY_TASK_PANEL.Open();
        }
        else
        {
            SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
            OBJ_DAILY_TASK_PANEL.Close();
        }
        OBJ_DAILY_TASK_NOTE.SetActive(false);
    }

    /// <summary>
    /// Casino Minigame
    /// </summary>
    public void OnCasino()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(() => ViewManager.SwitchView(ViewIndex.CasinoView));
    }

    private void UpdateCasinoRemain()
    {
        // A free spin is available once 900 seconds (15*60) have passed since lastFreeCasino.
        if ((DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.lastFreeCasino).TotalSeconds >= (15*60))
        {
            OBJ_CASINO_NOTE.SetActive(true);
            LBL_CASINO_TIME.text = "FREE SPIN";
        }
        else
        {
            StartCoroutine("CasinoCountdown");
        }
    }
    private IEnumerator CasinoCountdown()
    {
        OBJ_CASINO_NOTE.SetActive(false);
        // Starting at 0 makes the body run at least once. Because remain is checked only after the
        // one-second wait, the loop ends on the first tick where the recomputed remain is below
        // zero.
        double remain = 0;
        while (remain >= 0)
        {
            // Example: with lastFreeCasino 899.5 s ago, remain is 0.5 and shows 00:00:00; one
            // second later it is -0.5, the loop exits and "FREE SPIN" appears.
            remain = (15 * 60) - (DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.lastFreeCasino).TotalSeconds;
            LBL_CASINO_TIME.text = GetFormatedTime((int)remain);
            yield return new WaitForSeconds(1f);
        }
        yield return null;
        OBJ_CASINO_NOTE.SetActive(true);
        LBL_CASINO_TIME.text = "FREE SPIN";
    }


    public void OnStarterPack()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);

        BuyStarterPackDialogParams buyStarterPackDialogParams = new BuyStarterPackDialogParams();
        DialogManager.Show(DialogIndex.BuyStarterPackDialog, buyStarterPackDialogParams);
    }

    private void CheckStarterPackRemain()
    {
        // Uses the same rule as Refresh: hide if bought, otherwise hide once a full day has passed
        // since starterPackTime.
        if(Singleton<GameDataManager>.I.IsBoughtIAPPack("com.dragon.starterpack"))
        {
            BTN_STARTER_PACK.gameObject.SetActive(false);
        }

        else if (DateTimeHelper.GetTimeNow().Subtract(SingletonMono<DataManager>.I.saveData.starterPackTime).TotalSeconds >= (1 * 24 * 60 * 60))
        {
            BTN_STARTER_PACK.gameObject.SetActive(false);
        }
    }

    //Fighter Pack
    public void OnFighterPack(int index)
    {
        // Index 6 opens the Noel pack dialog. Other indices are offsets from
        // BuyFighterPack1Dialog, so 0 opens that dialog, assuming consecutive enum values.
        if(index == 6)
        {
            DialogManager.Show(DialogIndex.NoelPackDialog);
            return;
        }

        DialogManager.Show((DialogIndex)((int)DialogIndex.BuyFighterPack1Dialog + index));
    }


    private static bool firstTime = true;
    /// <summary>
    /// Counts, per instance, the Setup calls made after a game has been played; it decides between
    /// the daily reward popup and the promotion.
    /// </summary>
    private int showUpTime = 0;

    /// <summary>
    /// Candidate product ids for the random promotion at Setup; each one must match a case in
    /// PromoCountDown to open a dialog.
    /// </summary>
    private static string[] SHOW_ID = new string[7]
    {
        "com.dragon.starterpack",
        "com.dragon.fighter_pack.1",
        "com.dragon.fighter_pack.2",
        "com.dragon.fighter_pack.3",
        "com.dragon.fighter_pack.5",
        "com.dragon.fighter_pack.50",
        "com.dragon.fighter_pack.all"
    };

    public override void Setup(ViewParams viewParams)
    {
        // The reward manager is initialized here before IsFirstTime and OpenDailyRewardPopup are
        // used further down.
        Singleton<DailyRewardManager>.I.Init();
        NOEL_GIFT.gameObject.SetActive(!Singleton<NoelGiftManager>.I.IsClaimedGift());
        // Runs before the login and casino checks below, which read saveData.
        SingletonMono<DataManager>.I.CheckResetNewDay();
        UpdateDailyLoginRemain();
        UpdateCasinoRemain();
        CheckStarterPackRemain();
        // The daily task badge follows whatever CheckDailyTask reports.
        bool hasDailyTaskNote = OBJ_DAILY_TASK_PANEL.CheckDailyTask();
        OBJ_DAILY_TASK_NOTE.SetActive(hasDailyTaskNote);
        ballShow = false;
        if (SingletonMono<GameManager>.I.HavePlayGame)
        {
            //firstTime
            if (showUpTime == 0 && Singleton<DailyRewardManager>.I.IsFirstTime())
            {
                Singleton<DailyRewardManager>.I.OpenDailyRewardPopup();
            }
            else if (showUpTime % 2 == 0)
            {
                var list = new List<string>();
                for (int i = 0; i < SHOW_ID.Length; i++)
                {
                    if (!Singleton<GameDataManager>.I.IsBoughtIAPPack(SHOW_ID[i]))
                    {
                        // After the "all" pack is bought, only an id equal to
                        // "com.dragon.superbigdiamond" would pass. That id is not in SHOW_ID, so
                        // the list stays empty and no promotion runs.
                        if (!Singleton<GameDataManager>.I.IsBoughtIAPPack("com.dragon.fighter_pack.all") || SHOW_ID[i] == "com.dragon.superbigdiamond")
                            list.Add(SHOW_ID[i]);
                    }
                }
                //Random
                if (list.Count > 0)
                {
                    // Random.Range with int arguments excludes the upper bound, so the index is
                    // always valid for the list.
                    string showPack = list[Random.Range(0, list.Count)];
                    StartCoroutine(PromoCountDown(showPack));
                }
            }
            showUpTime++;
        }
        firstTime = false;
        // Refresh runs last to reapply button visibility and re-enable the CheckIAP components.
        Refresh();
    }
 
    public void ShowOfferWall()
    {
        if (SingletonMono<AdsManager>.I.IsOfferWallAvaiable())
        {
            // AddFreeDiamond is called back with the diamond amount the offer wall grants.
            SingletonMono<AdsManager>.I.ShowOfferWall(AddFreeDiamond);
        }
        else
        {
            MessageDialogParams messageDialogParams = new MessageDialogParams();
            messageDialogParams.msg = "Ads not available! Please come back later!";
            DialogManager.Show(DialogIndex.MessageDialog, messageDialogParams);
        }
    }

    private static void AddFreeDiamond(int diamond)
    {
        MessageDialogParams messageDialogParams = new MessageDialogParams();
        messageDialogParams.msg = string.Format("You get {0} diamond from free diamond!!", diamond);
        DialogManager.Show(DialogIndex.MessageDialog, messageDialogParams);
        // The diamonds are added first and then saved, so the saved data includes them.
        SingletonMono<DataManager>.I.AddDiamond(diamond);
        SingletonMono<DataManager>.I.SaveGameData();
    }
    public override void WalkedIn()
    {
        MAINMENU_ACTIVE = true;
        SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.MAIN);
        // Closes the loading overlay that was opened by the previous view's StartoadView call.
        SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView(() => { });
    }
    public override void WalkedOut()
    {
        MAINMENU_ACTIVE = false;
        SingletonMono<AudioManager>.I.StopMusic();
        // Only the daily login countdown is stopped here by name.
        StopCoroutine("DailyLoginCountdown");
    }

    public override bool PreWalkIn()
    {
        // The MENU 2D UI is shown before the base class decides whether the walk-in proceeds.
        SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.MENU);
        return base.PreWalkIn();
    }

    private void Update()
    {
        // When Escape is released, the topmost dialog is hidden if there is one; otherwise the
        // exit dialog opens.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (DialogManager.CurrentDialog() != null)
            {
                DialogManager.Hide();
            }
            else
            {
                DialogManager.Show(DialogIndex.ExitGameDialog);
            }
        }
    }
}
