/*
 * Tests the casino wheel: its free, diamond and video spins, how a roll picks a slot, the fighter
 * slot and the free-spin cooldown. Each test boots to the menu and opens the casino with a tap. It
 * then fixes the outcome with NextRoll, spins, and reads the results from DataManager, the
 * CasinoView's reward images and the text from Commands.Show. Spin allows 6.5 simulated seconds
 * for the wheel to stop, and the reward dialogs that follow are closed by tapping their handlers.
 */
using System;
using UnityEngine;
using Xunit;

public class CasinoTests : GameTest
{
    static DataManager Data => SingletonMono<DataManager>.I;
    /// <summary>
    /// The view is looked up again on each use, so after the casino is closed and reopened this
    /// finds the new CasinoView.
    /// </summary>
    static CasinoView Casino => UnityEngine.Object.FindObjectOfType<CasinoView>();

    static void BootToCasino()
    {
        BootToMenu();
        Commands.Run("tap MenuView.OnCasino");
        EngineLoop.Run(1f);
    }

    /// <summary>Seeds the random so that the next spin's roll (out of 100000) is one that fits.</summary>
    static void NextRoll(Func<int, bool> fits)
    {
        // Tries seeds 1, 2, 3 and so on until the first Range(0, 100000) drawn after InitState
        // fits, then seeds again with that seed so the spin draws the same value; this holds only
        // if the spin's roll is the first draw after seeding.
        int seed = 0;
        do
        {
            UnityEngine.Random.InitState(++seed);
        }
        while (!fits(UnityEngine.Random.Range(0, 100000)));
        UnityEngine.Random.InitState(seed);
    }

    /// <summary>Spins with the handler and waits for the wheel to stop.</summary>
    static void Spin(string handler)
    {
        // Whatever the handler, the wait is 6.5 seconds of simulated time, enough for the wheel to
        // stop and the reward dialog to appear.
        Commands.Run("tap CasinoView." + handler);
        EngineLoop.Run(6.5f);
    }

    [Fact]
    public void TheFreeSpinPaysItsSlotCountsTheMissionAndSaves()
    {
        BootToCasino();
        Assert.Contains("view: CasinoView", Commands.Show());
        Assert.Contains("FreeText: FREE SPIN", Commands.Show());

        // A roll under 30000 falls in the first slot, worth 20 zeni: the offer quotes the doubled
        // 40, OnBack turns it down, and the plain 20 is paid.
        NextRoll(roll => roll < 30000);
        Spin("FreeSpin");
        Assert.Contains("msg: Watch ads to x2 your reward (40 Zeni)!!", Commands.Show());
        Commands.Run("tap MessageWithOptionDialog.OnBack");
        Assert.Contains("msg: Congratulations! You get 20 Zeni from Lucky Spin!!", Commands.Show());
        Assert.Contains("zenie: 20", Commands.Show());
        // The free spin starts a cooldown that is just under 15 minutes by now, so only the
        // leading digits are matched.
        Assert.Contains("FreeCooldownText: Free on 00:14:5", Commands.Show());

        // Rebooting checks that the spin saved its zeni, the USE_CASINO mission step and the
        // free-spin time; that time comes from DateTime.Now, so it is compared with the real
        // clock.
        EngineLoop.Reset();
        Boot();
        Assert.Equal(20, Data.zeni);
        Assert.Equal(1, Data.GetDailyMission(MissionName.USE_CASINO).number);
        Assert.True((DateTime.Now - Data.saveData.lastFreeCasino).TotalSeconds < 60);
    }

    [Fact]
    public void TheRollWalksTheChancesOfTheSlots()
    {
        BootToCasino();
        // Worked numbers: 30 diamonds, minus 10 for this spin, plus the 2 from the slot once the
        // doubled 4 is turned down, leaves the 22 asserted below.
        Data.AddDiamond(30);
        // 30000 is past the first slot's chance: the walk goes on to the second, 2 diamonds.
        NextRoll(roll => roll == 30000);
        Commands.Run("tap CasinoView.BuySpin");
        // The wheel turns round through every slot before it stops.
        var slots = new System.Collections.Generic.HashSet<int>();
        for (int i = 0; i < 195; i++)
        {
            EngineLoop.Step();
            // The stub's eulerAngles.z lies between 0 and 360, so dividing by 45 gives slot
            // numbers 0 to 7; 195 frames is 6.5 seconds at 30 frames a second, as in Spin.
            slots.Add((int)(Casino.RewardImages[1].transform.parent.eulerAngles.z / 45));
        }
        Assert.Equal(8, slots.Count);
        // (4 Diamond) is the doubled offer on the 2-diamond slot.
        Assert.Contains("(4 Diamond)", Commands.Show());
        // The wheel that holds the reward images stops on the second slot, 45 degrees round.
        Assert.InRange(Casino.RewardImages[1].transform.parent.eulerAngles.z, 35f, 55f);
        Commands.Run("tap MessageWithOptionDialog.OnBack");
        Assert.Equal(22, Data.diamond);

        // The last 1000 of the range is the fighter slot: the first locked fighter of the wheel.
        Commands.Run("tap MessageDialog.OnBack");
        // The MessageDialog left by the declined offer was closed first, so this paid spin starts
        // with no dialog open.
        NextRoll(roll => roll >= 99000);
        Spin("BuySpin");
        Assert.Contains("msg: Congratulations! You unlock Ultra Instinct Goku!!", Commands.Show());
        Assert.True(Data.IsUnlockCharacter("Ultra Instinct Goku"));
        // 22 - 10 = 12: the fighter slot pays the fighter and no diamonds.
        Assert.Equal(12, Data.diamond);
        // Slot 7 showed SSj7 at the start (see the next test); after this unlock its image is
        // expected to be FIGHTER_33.
        Assert.Equal("FIGHTER_33", Casino.RewardImages[7].sprite.name);
    }

    [Fact]
    public void OnceItsFightersAreUnlockedTheFighterSlotPaysDiamonds()
    {
        BootToCasino();
        Assert.Equal("SSj7", Casino.RewardImages[7].sprite.name);
        // The three fighters are unlocked for 0 zeni; the casino is then left and reopened, and
        // slot 7 is expected to show 50 diamonds.
        foreach (string fighter in new[] { "Ultra Instinct Goku", "Boss9", "FU" })
        {
            Data.UnlockNewCharacter(CurrencyType.ZENI, 0, fighter);
        }
        Commands.Run("tap CasinoView.OnBack");
        EngineLoop.Run(2f);
        Commands.Run("tap MenuView.OnCasino");
        EngineLoop.Run(1f);
        Assert.Contains("RewardText7: 50", Commands.Show());
        Assert.Equal("DIAMOND", Casino.RewardImages[7].sprite.name);

        NextRoll(roll => roll >= 99000);
        Spin("FreeSpin");
        Commands.Run("tap MessageWithOptionDialog.OnBack");
        // The free spin starts from 0 diamonds, so turning down the double leaves exactly the
        // slot's 50.
        Assert.Equal(50, Data.diamond);
    }

    [Fact]
    public void TheFreeSpinWaitsOutItsCooldownOnTheWheelAndTheMenu()
    {
        BootToCasino();
        NextRoll(roll => roll < 30000);
        Spin("FreeSpin");
        Commands.Run("tap MessageWithOptionDialog.OnBack");
        int zeni = Data.zeni;
        DateTime lastFree = Data.saveData.lastFreeCasino;

        // During the cooldown the free button spins for 30 Zeni, and does nothing without them.
        Data.SpendZeni(zeni);
        // With 0 zeni the spin during the cooldown is refused, and the mission count stays at 1
        // from the first free spin.
        Spin("FreeSpin");
        Assert.Equal(1, Data.GetDailyMission(MissionName.USE_CASINO).number);
        Data.AddZeni(30);
        NextRoll(roll => roll < 30000);
        Spin("FreeSpin");
        // The 30 zeni went on the spin, and the reward is paid only once its dialog is closed, so
        // the balance reads 0 here.
        Assert.Equal(0, Data.zeni);
        Assert.Equal(2, Data.GetDailyMission(MissionName.USE_CASINO).number);
        // A paid spin during the cooldown leaves the free-spin time untouched.
        Assert.Equal(lastFree, Data.saveData.lastFreeCasino);
        Commands.Run("tap MessageWithOptionDialog.OnBack");

        Commands.Run("tap CasinoView.OnBack");
        EngineLoop.Run(2f);
        Assert.Contains("LBL_CASINO_TIME: 00:14:5", Commands.Show());

        // Moving the saved free-spin time back 900 seconds, which is 15 minutes, makes the free
        // spin due; 1.5 seconds of Run let the menu label refresh.
        Data.saveData.lastFreeCasino = lastFree.AddSeconds(-900);
        EngineLoop.Run(1.5f);
        Assert.Contains("LBL_CASINO_TIME: FREE SPIN", Commands.Show());
        Commands.Run("tap MenuView.OnCasino");
        EngineLoop.Run(1f);
        Assert.Contains("FreeText: FREE SPIN", Commands.Show());
        Spin("FreeSpin");
        Assert.Equal(3, Data.GetDailyMission(MissionName.USE_CASINO).number);
        // The free spin is free again, and it writes a new lastFreeCasino.
        Assert.NotEqual(lastFree.AddSeconds(-900), Data.saveData.lastFreeCasino);
    }

    [Fact]
    public void PaidSpinsTakeTheirPriceOrAreRefusedAndTheVideoSpinPlaysTheVideo()
    {
        BootToCasino();
        Commands.Run("tap CasinoView.BuySpin");
        // BuySpin with 0 diamonds shows the not-enough message, and the mission does not count.
        Assert.Contains("msg: You don't have enough resources to spin!!", Commands.Show());
        Assert.Equal(0, Data.GetDailyMission(MissionName.USE_CASINO).number);
        Commands.Run("tap MessageDialog.OnBack");

        Data.AddDiamond(10);
        NextRoll(roll => roll < 30000);
        Spin("BuySpin");
        // Exactly the 10-diamond price is spent, and the balance is read before the reward dialog
        // closes, so it is 0.
        Assert.Equal(0, Data.diamond);
        Assert.Equal(1, Data.GetDailyMission(MissionName.USE_CASINO).number);
        Commands.Run("tap MessageWithOptionDialog.OnBack");
        Commands.Run("tap MessageDialog.OnBack");

        Commands.Run("tap CasinoView.AdsSpin");
        Assert.Contains("msg: Watch ads video to spin casion for free!!", Commands.Show());
        NextRoll(roll => roll < 30000);
        // AdsSpin only asks through a dialog, so the roll is seeded before the option button is
        // invoked; pressing it plays the video, counted in rewardVideoView, and then spins.
        UnityEngine.Object.FindObjectOfType<MessageWithOptionDialog>().optionButton.onClick.Invoke();
        EngineLoop.Run(6.5f);
        Assert.Equal(1, Data.saveData.rewardVideoView);
        Assert.Equal(2, Data.GetDailyMission(MissionName.USE_CASINO).number);
        Assert.Contains("msg: Watch ads to x2 your reward", Commands.Show());
    }
}
