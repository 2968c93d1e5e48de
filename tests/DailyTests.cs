/*
 * Tests the daily reward dialog, the daily login bonus, the daily missions panel and the new-day
 * reset by driving the main menu the way a player would. Each test boots the game with a prepared
 * save, taps through `Commands` or button listeners, and checks both the text `Commands.Show()`
 * reports and the state held by the `DataManager` and `DailyRewardManager` singletons. `BootMenu`
 * must write its PlayerPrefs entry before the engine resets and boots, because that is when the
 * entry is read. `BackToMenu` makes the menu show again, which is where the reward dialog and
 * mission notes are checked again.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DailyTests : GameTest
{
    static DataManager Data => SingletonMono<DataManager>.I;

    static DailyRewardManager Reward => Singleton<DailyRewardManager>.I;

    /// <summary>
    /// This is a day-of-year number, not a date. On 1 January it yields 365 or 366, the last day of
    /// the previous year.
    /// </summary>
    static int Yesterday => DateTime.UtcNow.AddDays(-1).DayOfYear;

    /// <summary>Starts at the main menu with this daily reward save (-1: none yet).</summary>
    static void BootMenu(int lastClaimDay, int claimedDay)
    {
        SeenTutorial();
        // The doubled braces become literal braces, so `BootMenu(-1, 0)` stores
        // {"LastClaimDay":-1,"ClaimedDay":0} under the key the reward manager loads when `Boot`
        // runs.
        PlayerPrefs.SetString("dailyreward", $"{{\"LastClaimDay\":{lastClaimDay},\"ClaimedDay\":{claimedDay}}}");
        EngineLoop.Reset();
        Boot();
    }

    /// <summary>Taps a button as the player's finger would: its listeners run.</summary>
    static void Click(Button button)
    {
        button.onClick.Invoke();
        // Half a second of frames lets what the listeners start finish before the caller asserts
        // on it.
        EngineLoop.Run(0.5f);
    }

    static void ClaimDailyReward() { Click(UnityEngine.Object.FindObjectOfType<DailyRewardDialog>().ClaimButton); }

    static DailyTaskPanel Panel => UnityEngine.Object.FindObjectOfType<DailyTaskPanel>();

    static void ClaimTask(int tile) { Click(Panel.dailyTaskList[tile].BTN_CLAIM); }

    /// <summary>Leaves the menu and comes back to it, as after a fight or the casino.</summary>
    static void BackToMenu()
    {
        // Opening and closing settings takes the game away from the menu view and back to it
        // without a scene load.
        Commands.Run("tap MenuView.OnSetting");
        EngineLoop.Run(1f);
        Commands.Run("tap SettingView.OnClose");
        EngineLoop.Run(1f);
    }

    [Fact]
    public void ANewDayOpensTheDailyRewardWhoseClaimPaysThatDayOnce()
    {
        // The last claim was yesterday and no day is claimed yet, so day 1 is due and pays 500
        // zeni.
        BootMenu(Yesterday, 0);
        string shown = Commands.Show();
        Assert.Contains("dialog: DailyRewardDialog", shown);
        Assert.Contains("Day1: DAY 1", shown);
        Assert.Contains("Amount: 500x", shown);
        int zeni = Data.zeni;

        ClaimDailyReward();
        Assert.Equal(zeni + 500, Data.zeni);
        Assert.Equal(1, Reward.GetClaimedDay());
        Assert.Contains("Your daily reward: 500 Zenni!!", Commands.Show());
        Assert.DoesNotContain("DailyRewardDialog", Commands.Show());

        // A reboot without `BootMenu` keeps the PlayerPrefs the claim wrote. The claim must
        // therefore persist, and the dialog must stay shut for the rest of the day.
        EngineLoop.Reset();
        Boot();
        Assert.Equal(1, Reward.GetClaimedDay());
        Assert.Equal(zeni + 500, Data.zeni);
        Assert.DoesNotContain("DailyRewardDialog", Commands.Show());
    }

    [Fact]
    public void TheRewardsComeInDayOrderOnePerNewDayUntilTheLastDay()
    {
        // With two days claimed, the claim pays day 3, and day 3's reward is the Boss4 fighter
        // rather than zeni.
        BootMenu(Yesterday, 2);
        Assert.Contains("Claimed: CLAIMED", Commands.Show());
        ClaimDailyReward();
        Assert.True(Data.IsUnlockCharacter("Boss4"));
        Assert.Contains("Your daily reward: Xeno Fighter!!", Commands.Show());
        Commands.Run("tap MessageDialog.OnBack");
        BackToMenu();
        Assert.DoesNotContain("DailyRewardDialog", Commands.Show());

        // The next day comes while the game runs: the dialog opens again and one tap claims one day.
        Reward.SetData($"{{\"LastClaimDay\":{Yesterday},\"ClaimedDay\":3}}");
        BackToMenu();
        int zeni = Data.zeni;
        ClaimDailyReward();
        Assert.Equal(zeni + 1000, Data.zeni);
        Assert.Equal(4, Reward.GetClaimedDay());
        // Day 4 pays 1000 zeni and leaves later days' fighters locked, so one tap claims exactly
        // one day.
        Assert.False(Data.IsUnlockCharacter("Boss8"));

        // Seven claimed days means no day is left, so a new day opens no dialog.
        BootMenu(Yesterday, 7);
        Assert.DoesNotContain("DailyRewardDialog", Commands.Show());
    }

    [Fact]
    public void ANewPlayerGetsTheFirstRewardAfterAPlayedGameNotBefore()
    {
        // -1 marks a player who has never claimed. The dialog stays hidden until `HavePlayGame` is
        // set and the menu shows again.
        BootMenu(-1, 0);
        Assert.DoesNotContain("DailyRewardDialog", Commands.Show());
        SingletonMono<GameManager>.I.HavePlayGame = true;
        BackToMenu();
        Assert.Contains("dialog: DailyRewardDialog", Commands.Show());
        ClaimDailyReward();
        Assert.Equal(1, Reward.GetClaimedDay());
    }

    [Fact]
    public void TheDailyLoginPaysOnceADayThenCountsDownToTheNext()
    {
        BootMenu(-1, 0);
        Assert.Contains("LBL_DAILY_LOGIN_TIME: CAN CLAIM", Commands.Show());
        int zeni = Data.zeni;
        // The tap pays 15 zeni at once, and the menu label switches from CAN CLAIM to an hh:mm:ss
        // countdown.
        Commands.Run("tap MenuView.OnDailyLoginReward");
        Assert.Contains("dialog: DailyLoginDialog", Commands.Show());
        Assert.Equal(zeni + 15, Data.zeni);
        Assert.Matches(@"LBL_DAILY_LOGIN_TIME: \d\d:\d\d:\d\d", Commands.Show());

        Commands.Run("tap DailyLoginDialog.OnOK");
        // A second tap on the same day opens no dialog and pays nothing.
        Commands.Run("tap MenuView.OnDailyLoginReward");
        Assert.DoesNotContain("DailyLoginDialog", Commands.Show());
        Assert.Equal(zeni + 15, Data.zeni);

        // The countdown survives a reboot, so the claim time is saved rather than held only in
        // memory.
        EngineLoop.Reset();
        Boot();
        Assert.Matches(@"LBL_DAILY_LOGIN_TIME: \d\d:\d\d:\d\d", Commands.Show());
    }

    [Fact]
    public void DailyMissionsFollowThePlayAndPayEachReachedTargetOnce()
    {
        BootMenu(-1, 0);
        Commands.Run("tap MenuView.OnDailyMission");
        EngineLoop.Run(0.5f);
        // The third argument is a precision, so the slide position is compared to one decimal
        // place.
        Assert.Equal(-230f, Panel.GetComponent<RectTransform>().anchoredPosition.x, 1);

        // Three story fights won and a casino spin, counted as RewardView and CasinoView count them.
        for (int i = 0; i < 3; i++) Data.UpdateDailyMission(MissionName.ARCADEGAMEMODE, 1);
        Data.UpdateDailyMission(MissionName.USE_CASINO, 1);
        BackToMenu();
        Assert.True(UnityEngine.Object.FindObjectOfType<MenuView>().OBJ_DAILY_TASK_NOTE.activeSelf);
        Assert.Contains("PROGRESS: 3/3", Commands.Show());
        Assert.Contains("PROGRESS: 1/2", Commands.Show());

        int zeni = Data.zeni;
        int diamonds = Data.diamond;
        // Tile 0 is claimed twice but pays 100 only once. Tile 3 (casino, 1 of 2) has not reached
        // its target, so its claim pays nothing and stays unclaimed. Any claim also counts toward
        // the panel-opening mission.
        ClaimTask(0);
        ClaimTask(0);
        ClaimTask(3);
        Assert.Equal(zeni + 100, Data.zeni);
        Assert.Equal(diamonds, Data.diamond);
        Assert.Equal("CLAIMED", Panel.dailyTaskList[0].LBL_CLAIM.text);
        Assert.False(Panel.dailyTaskList[0].BTN_CLAIM.interactable);
        Assert.Equal(1, Data.GetDailyMission(MissionName.NUMBER_OPEN_PANEL_DAILY_REWARD).number);
        Assert.False(Data.GetDailyMission(MissionName.USE_CASINO).isClaimed);

        Commands.Run("tap MenuView.OnDailyMission");
        Commands.Run("tap MenuView.OnDailyMission");
        EngineLoop.Run(0.5f);
        Assert.Equal(230f, Panel.GetComponent<RectTransform>().anchoredPosition.x, 1);
    }

    [Fact]
    public void TheX2VideoDoublesLaterClaimsAndTheRefreshVideoResetsTheMissionsOnce()
    {
        BootMenu(-1, 0);
        // Mission ids 0 to 4 are taken to match the first five config records, so each mission is
        // set exactly to its target.
        int[] targets = ConfigDataManager.configDailyMission.records.Select(r => r.target).ToArray();
        for (int id = 0; id < 5; id++) Data.UpdateDailyMission(id, targets[id]);
        BackToMenu();
        int zeni = Data.zeni;
        ClaimTask(0);
        // Refresh stays disabled while any mission is still unclaimed, and it only turns on once
        // all six tiles are claimed.
        Assert.False(Panel.BTN_DAILY_TASK_REFRESH.interactable);

        Commands.Run("tap DailyTaskPanel.DoubleReward");
        Assert.True(Data.saveData.doubleDailyTaskReward);
        Assert.False(Panel.BTN_DAILY_TASK_X2.interactable);
        Assert.Equal("x200", Panel.dailyTaskList[1].LBL_REWARD.text);
        // After x2 the remaining claims pay double: 100 before it, then 200 and 400 spread over
        // tiles 1 to 5.
        for (int tile = 1; tile < 6; tile++) ClaimTask(tile);
        Assert.Equal(zeni + 100 + 200 + 400, Data.zeni);
        Assert.True(Data.GetDailyMission(MissionName.NUMBER_OPEN_PANEL_DAILY_REWARD).isClaimed);
        Assert.True(Panel.BTN_DAILY_TASK_REFRESH.interactable);

        // Refresh resets the missions' progress and claims and clears x2. It also records its own
        // use, so its button turns off again and x2 can be bought anew.
        Commands.Run("tap DailyTaskPanel.RefreshTask");
        Assert.True(Data.saveData.refreshDailyTaskReward);
        Assert.False(Data.saveData.doubleDailyTaskReward);
        Assert.False(Data.GetDailyMission(MissionName.ARCADEGAMEMODE).isClaimed);
        Assert.Equal("PROGRESS: 0/3", Panel.dailyTaskList[0].LBL_TASK_PROGRESS.text);
        Assert.Equal("CLAIM", Panel.dailyTaskList[0].LBL_CLAIM.text);
        Assert.False(Panel.BTN_DAILY_TASK_REFRESH.interactable);
        Assert.True(Panel.BTN_DAILY_TASK_X2.interactable);

        // Past the day's 20 videos no video is shown and nothing is doubled.
        Data.saveData.rewardVideoView = 20;
        Commands.Run("tap DailyTaskPanel.DoubleReward");
        Assert.False(Data.saveData.doubleDailyTaskReward);
        Assert.Contains("Ads not available! Please come back later!", Commands.Show());
    }

    [Fact]
    public void MissionProgressAndClaimsAreKeptPerIdKnownOrNot()
    {
        // The test initialises data without booting the game. Ids 99, 98 and 97 are not config
        // missions, yet progress and claims for them are still stored.
        LoadConfig();
        Data.Init(null);
        Data.UpdateDailyMission(MissionName.USE_CASINO, 1);
        Data.UpdateDailyMission(MissionName.USE_CASINO, 1);
        Data.UpdateDailyMission(99, 2);
        Data.ClaimedDailyMission(MissionName.REBORNGAMEMODE);
        Data.ClaimedDailyMission(98);
        Assert.Equal(0, Data.GetDailyMission(97).number);

        // The engine reset and re-init read the saved missions back. A claim with no progress
        // keeps number 0.
        EngineLoop.Reset();
        LoadConfig();
        Data.Init(null);
        Assert.Equal(2, Data.GetDailyMission(MissionName.USE_CASINO).number);
        Assert.False(Data.GetDailyMission(MissionName.USE_CASINO).isClaimed);
        Assert.Equal(2, Data.GetDailyMission(99).number);
        Assert.True(Data.GetDailyMission(MissionName.REBORNGAMEMODE).isClaimed);
        Assert.Equal(0, Data.GetDailyMission(MissionName.REBORNGAMEMODE).number);
        Assert.True(Data.GetDailyMission(98).isClaimed);
    }

    [Fact]
    public void ANewDayWithNoBonusDaysLeftPaysNothingButStillResetsAndCounts()
    {
        LoadConfig();
        Data.Init(null);
        // Setting the last login to yesterday makes `CheckResetNewDay` treat this as a new day
        // with no daily diamonds remaining. No diamonds are paid, but `playedDay` counts 1, x2 is
        // cleared and mission progress resets.
        Data.saveData.lastLogin = DateTime.Today.AddDays(-1);
        Data.saveData.doubleDailyTaskReward = true;
        Data.UpdateDailyMission(MissionName.SURVIVALGAMEMODE, 1);

        Data.CheckResetNewDay();
        Assert.Equal(0, Data.diamond);
        Assert.Equal(0, Data.saveData.dailyDiamondRemain);
        Assert.Equal(1, Data.saveData.playedDay);
        Assert.False(Data.saveData.doubleDailyTaskReward);
        Assert.Equal(0, Data.GetDailyMission(MissionName.SURVIVALGAMEMODE).number);
    }
}
