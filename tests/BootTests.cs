using System;
using RalraLia;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests : GameTest
{
    /// <summary>
    /// Acts as quitting and launching again: whatever Save wrote before this call is expected back
    /// after the second Boot, as the first test checks.
    /// </summary>
    static void Restart()
    {
        EngineLoop.Reset();
        Boot();
    }

    [Fact]
    public void FirstLaunchGoesToTheTutorialMatchAndASeenTutorialToTheMenu()
    {
        // With nothing saved, the first boot goes straight into the tutorial battle, and no menu
        // view is shown.
        Boot();
        Assert.True(SingletonMono<DataManager>.I.firstLaunch);
        Assert.True(SingletonMono<GameManager>.I.IsTutorialMatch);
        Assert.Equal(SceneIndex.Battle, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(ViewIndex.EmptyView, SingletonMono<ViewManager>.I.currentViewIndex);

        // Marking the control tutorial as seen is what the next boot routes on: it is then
        // expected to land on the main scene and MenuView instead of the tutorial match.
        Singleton<GameDataManager>.I.ShowControlTutorial = true;
        SingletonMono<DataManager>.I.AddZeni(1234);
        SingletonMono<DataManager>.I.AddDiamond(56);
        // The save has to happen before Restart, because the asserts after it read these values
        // back from the saved data.
        Singleton<SaveGameManager>.I.Save(true, true);
        Restart();

        Assert.False(SingletonMono<DataManager>.I.firstLaunch);
        Assert.Equal(SceneIndex.MainScene, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(ViewIndex.MenuView, SingletonMono<ViewManager>.I.currentViewIndex);
        Assert.Equal(1234, SingletonMono<DataManager>.I.zeni);
        Assert.Equal(56, SingletonMono<DataManager>.I.diamond);
        Assert.True(Singleton<GameDataManager>.I.ShowControlTutorial);
        // On this save the menu labels report the free casino spin and the daily login as ready.
        Assert.Contains("LBL_CASINO_TIME: FREE SPIN", Commands.Show());
        Assert.Contains("LBL_DAILY_LOGIN_TIME: CAN CLAIM", Commands.Show());

        // Each tap is followed by a second of simulated time so that the view switch completes
        // before Show is read.
        Commands.Run("tap MenuView.OnSetting");
        EngineLoop.Run(1f);
        Assert.Contains("view: SettingView", Commands.Show());
        Commands.Run("tap SettingView.OnClose");
        EngineLoop.Run(1f);
        Assert.Contains("view: MenuView", Commands.Show());
        // Escape on the menu opens the exit dialog without any Run, and cancelling closes it at
        // once, so no "dialog:" line remains.
        Commands.Run("key Escape");
        Assert.Contains("dialog: ExitGameDialog", Commands.Show());
        Commands.Run("tap ExitGameDialog.OnCancel");
        Assert.DoesNotContain("dialog:", Commands.Show());
    }

    /// <summary>
    /// A minimal save entry: GetData supplies a fixed SaveData with PlayDay 9 to be saved, and
    /// SetData records whatever string Load hands back so that the test can inspect it.
    /// </summary>
    class Entry : ISaveData
    {
        public string received;
        public object GetData() { return new GameDataManager.SaveData { PlayDay = 9 }; }
        public void SetData(string data) { received = data; }
        public void RegisterSaveData() { SaveGameManager.I.RegisterMandatoryData("entry", this); }
    }

    [Fact]
    public void SaveGameManagerHandsEachEntryItsSavedDataOrEmpty()
    {
        Entry entry = new Entry();
        entry.RegisterSaveData();
        // Nothing has been saved under "entry" yet, so Load is expected to hand it an empty
        // string; null would fail the assert.
        SaveGameManager.I.Load(true, true);
        Assert.Equal("", entry.received);

        SaveGameManager.I.Save(true, true);
        // After the reset a fresh Entry registers under the same key, and the string it receives
        // parses as the SaveData the first Entry returned, so PlayDay reads back as 9.
        EngineLoop.Reset();
        Entry reloaded = new Entry();
        reloaded.RegisterSaveData();
        SaveGameManager.I.Load(true, true);
        Assert.Equal(9, JsonUtility.FromJson<GameDataManager.SaveData>(reloaded.received).PlayDay);
    }

    [Fact]
    public void AShortSaveCountsAsNoSave()
    {
        // The test writes the save string under SAVE_GAME_DATA itself and calls Init directly,
        // without Boot; a save holding only zeni is treated as no save, so the launch counts as
        // the first and zeni stays 0.
        LoadConfig();
        PlayerPrefs.SetString("SAVE_GAME_DATA", "{\"zeni\":5}");
        SingletonMono<DataManager>.I.Init(null);
        Assert.True(SingletonMono<DataManager>.I.firstLaunch);
        Assert.Equal(0, SingletonMono<DataManager>.I.zeni);

        // With both ad counters present the save is accepted: zeni loads as 500, and the expected
        // totalAdsWatched of 5 equals 3 + 2.
        PlayerPrefs.SetString("SAVE_GAME_DATA", "{\"zeni\":500,\"friezaAdsWatched\":3,\"futureAdsWatched\":2}");
        // Reset comes after the new string is written, so the second Init runs on fresh managers
        // but still sees the updated save.
        EngineLoop.Reset();
        LoadConfig();
        SingletonMono<DataManager>.I.Init(null);
        Assert.False(SingletonMono<DataManager>.I.firstLaunch);
        Assert.Equal(500, SingletonMono<DataManager>.I.zeni);
        Assert.Equal(5, SingletonMono<DataManager>.I.saveData.totalAdsWatched);
    }

    [Fact]
    public void ANewDayResetsTheMissionsAndPaysTheDailyDiamondsOnce()
    {
        Boot();
        DataManager data = SingletonMono<DataManager>.I;
        // Backdating the last login by one day, with two daily-diamond days left and the refresh
        // flag set, makes the next CheckResetNewDay treat today as a new day.
        data.saveData.lastLogin = DateTime.Today.AddDays(-1);
        data.saveData.dailyDiamondRemain = 2;
        data.saveData.refreshDailyTaskReward = true;
        // Progress of 2 on a daily mission, which the reset is expected to clear back to 0.
        data.UpdateDailyMission(MissionName.ARCADEGAMEMODE, 2);
        int diamonds = data.diamond;

        data.CheckResetNewDay();
        // The pay-out shows after half a simulated second: 25 diamonds, one day fewer remaining,
        // playedDay 1, the refresh flag cleared and the "Bonus remmains 1 days" notice.
        EngineLoop.Run(0.5f);
        Assert.Equal(diamonds + 25, data.diamond);
        Assert.Equal(1, data.saveData.dailyDiamondRemain);
        Assert.Equal(1, data.saveData.playedDay);
        Assert.False(data.saveData.refreshDailyTaskReward);
        Assert.Equal(0, data.GetDailyMission(MissionName.ARCADEGAMEMODE).number);
        Assert.Contains("Bonus remmains 1 days", Commands.Show());

        // A second check on the same day must change nothing: diamonds and playedDay stay as they
        // were after the first.
        data.CheckResetNewDay();
        Assert.Equal(diamonds + 25, data.diamond);
        Assert.Equal(1, data.saveData.playedDay);
    }

    [Fact]
    public void ViewManagerGoesBackToThePreviousViewAndForgetsThemOnBackEmpty()
    {
        Boot();
        // Two switches in a row leave SettingView as the previous view, which SwitchPrevious then
        // returns to.
        ViewManager.SwitchView(ViewIndex.SettingView);
        ViewManager.SwitchView(ViewIndex.CreditView);
        EngineLoop.Run(0.5f);
        Assert.Equal(ViewIndex.SettingView, ViewManager.GetPreviousView());

        ViewManager.SwitchPrevious();
        EngineLoop.Run(0.5f);
        Assert.Equal(ViewIndex.SettingView, SingletonMono<ViewManager>.I.currentViewIndex);
        // Only one View object is left after going back, so the view that was closed is expected
        // to be gone, not merely hidden.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<View>());

        // BackEmptyWithView opens MenuView and clears the history, so the previous view then reads
        // EmptyView.
        ViewManager.BackEmptyWithView(ViewIndex.MenuView);
        EngineLoop.Run(0.5f);
        Assert.Equal(ViewIndex.MenuView, SingletonMono<ViewManager>.I.currentViewIndex);
        Assert.Equal(ViewIndex.EmptyView, ViewManager.GetPreviousView());
    }
}
