/*
 * Drives the game through the host's text commands ("tap", "click", "axis", "press") and the
 * engine loop, then checks the rendered view text from Commands.Show and the state of the game's
 * singletons. The helpers chain together: BootToMenu reaches the menu, ChooseMode and Pick reach
 * the fighter choice, and Started waits for the intro and captures the player and npc fields that
 * Ko and Lose then act on, so Started must run before either. Fight skips the menus by setting the
 * match directly. The last test calls GameManager's reward and draw methods with only the config
 * loaded and no boot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ModesTests : GameTest
{
    /// <summary>
    /// Set only by Started. It is null before that and goes stale once another match loads, because
    /// the next match's fighters are new objects.
    /// </summary>
    PlayerControl player;
    NpcControl npc;


    /// <summary>
    /// Each access reads the singleton afresh, so it follows a GameManager that was recreated by a
    /// reboot.
    /// </summary>
    static GameManager Game => SingletonMono<GameManager>.I;
    static GameSaveData Save => SingletonMono<DataManager>.I.saveData;

    /// <summary>From the main menu to the fighter choice of a mode.</summary>
    static void ChooseMode(GameMode mode)
    {
        Do("tap MenuView.OnStartGame", 2f);
        // The enum's integer is the handler's argument. The arcade test passes 0 and sees STORY
        // MODE; the training test passes 3.
        Do("tap SelectModeView.OnSelectMode " + (int)mode);
        Do("tap SelectModeView.OnGo", 2f);
    }

    /// <summary>Touches the tile of a fighter record in the fighter list.</summary>
    static void Pick(int record)
    {
        // Clicks the BTN_CHOOSE whose key is the record's image string. When no active tile has
        // that key, the command throws ArgumentException, and two tests rely on that.
        Do("click BTN_CHOOSE " + ConfigDataManager.configFighter.records[record].image);
    }

    /// <summary>Starts a match in the battle scene straight away, as the prepare view does.</summary>
    void Fight(GameMode mode)
    {
        // Record 5 against record 0: the reborn test later reads these back as Player_FIGHTER_6
        // and NPC_FIGHTER_1.
        BootToMenu();
        Game.gameMode = mode;
        Game.player = 5;
        Game.npc = 0;
        // The callback clears the menu view to EmptyView, which is the view the pause test expects
        // to return to after resume.
        SingletonMono<GlobalGUI>.I.loadBattle.EnterBattle(() => ViewManager.SwitchView(ViewIndex.EmptyView));
        Started();
    }

    /// <summary>Waits out the prepare view and the intro until the player can fight.</summary>
    void Started()
    {
        // Polls for at most 20 × 30 = 600 steps. The ?. yields null while no PlayerControl exists
        // yet, and null never equals IdleStateID, so loading frames keep the loop going.
        RunUntil(() => UnityEngine.Object.FindObjectOfType<PlayerControl>()?.stateID == StateID.IdleStateID, 20f);
        player = UnityEngine.Object.FindObjectOfType<PlayerControl>();
        npc = UnityEngine.Object.FindObjectOfType<NpcControl>();
    }

    static CharacterInfo Level(int record)
    {
        // Loads the asset named by the first level-data entry of the record. A spawned fighter's
        // power data is named after this asset plus "(Clone)", which is what the tests compare.
        return Resources.Load<CharacterInfo>("CharacterInfo/" + ConfigDataManager.configFighter.records[record].GetLevelData()[0]);
    }

    /// <summary>Walks up to a weakened opponent and hits it until it drops.</summary>
    void Ko()
    {
        // At 20 HP a few hits finish the opponent. Each pass adds 0.25, so there are at most 120
        // passes. When the gap is over 40 units the player walks toward the opponent: dx = -100
        // gives "axis -1 0". Otherwise the player stands still and attacks for a quarter second.
        npc.HP = 20;
        for (float t = 0; t < 30 && !npc.isDead; t += 0.25f)
        {
            float dx = npc.transform.position.x - player.transform.position.x;
            Do(Mathf.Abs(dx) > 40 ? (dx > 0 ? "axis 1 0" : "axis -1 0") : "axis 0 0");
            Do("press ATK", 0.25f);
        }
        // Releases the stick so the walk does not carry into the steps that follow.
        Do("axis 0 0");
        Assert.True(npc.isDead);
    }

    /// <summary>Loses the match and waits for the result.</summary>
    void Lose()
    {
        // Zero HP ends the match as a loss. The extra half second gives the reward view frames
        // before the caller reads it.
        player.HP = 0;
        RunUntil(() => SingletonMono<ViewManager>.I.currentViewIndex == ViewIndex.RewardView, 10f);
        EngineLoop.Run(0.5f);
    }

    static string View => SingletonMono<ViewManager>.I.currentViewIndex.ToString();

    [Fact]
    public void ArcadeDrawsAnOpponentAndAWinPaysTheDifficultysRewardOnceAndCountsTheMission()
    {
        BootToMenu();
        // Inserting at 3 shifts every later record up by one, so Pick(3) now names this
        // coming-soon record and the last index still names the final record.
        ConfigDataManager.configFighter.records.Insert(3, new ConfigFighterRecord { name = "SOON", image = "SOON", level_data = "FIGHTER_1", unlock_price = 1, price_type = CurrencyType.COMMING_SOON });
        Do("tap MenuView.OnStartGame", 2f);
        Do("tap SelectModeView.OnSelectMode 0");
        // Two difficulty changes from the default land on HARD, whose x 200 equals
        // GetZenieReward's HARD row in the last test.
        Do("tap SelectModeView.OnDifficultChange");
        Do("tap SelectModeView.OnDifficultChange");
        Assert.Contains("LBL_MODE_NAME: STORY MODE", Commands.Show());
        Assert.Contains("LBL_DIFFICULT: DIFFICULTY: HARD", Commands.Show());
        Assert.Contains("LBL_REWARD: x 200", Commands.Show());
        Do("tap SelectModeView.OnGo", 2f);
        Assert.Equal("ArcadeView", View);
        // A coming-soon fighter has no tile; the random tile plays an unlocked fighter and uses no
        // trial.
        Assert.Throws<ArgumentException>(() => Pick(3));
        Pick(ConfigDataManager.configFighter.records.Count - 1);
        Do("tap ArcadeView.OnFight");
        Assert.Contains("dialog: BoosterDialog", Commands.Show());
        Do("tap BoosterDialog.OnNext");
        Assert.Equal("PrepareFightView", View);
        Assert.Contains(Game.player, Game.GetUnlockedFighter());
        Assert.True(Singleton<GameDataManager>.I.IsTrialAvailable());
        Started();
        Assert.Equal(Level(Game.player).name + "(Clone)", player.currentPowerData.name);
        Assert.NotEqual(Game.player, Game.npc);
        Assert.Equal(Level(Game.npc).name + "(Clone)", npc.currentPowerData.name);

        int zeni = SingletonMono<DataManager>.I.zeni;
        // Taking 10 HP means the player was hit, so the perfect-win bonus reads x0. The never-hit
        // win in the reborn test reads x5.
        player.HP -= 10;
        Ko();
        RunUntil(() => View == "RewardView", 10f);
        // The first win offers the rating dialog, so it is closed before the labels are read.
        Do("tap RatingDialog.OnNo");
        Assert.Contains("LBL_TITLE: YOU WIN", Commands.Show());
        Assert.Contains("LBL_REWARD: x200", Commands.Show());
        Assert.Contains("LBL_BONUS: x0", Commands.Show());
        Assert.Equal(1, SingletonMono<DataManager>.I.GetDailyMission(MissionName.ARCADEGAMEMODE).number);

        // Claim offers the video; declining it pays the reward once and goes back to the modes.
        Do("tap RewardView.OnClaim");
        Assert.Contains("dialog: MessageWithOptionDialog", Commands.Show());
        // Backing out of the video offer pays the plain 200 once. Taking the video doubles the
        // claim, as in the reborn test.
        Do("tap MessageWithOptionDialog.OnBack", 3f);
        Assert.Equal(zeni + 200, SingletonMono<DataManager>.I.zeni);
        Assert.Equal(SceneIndex.MainScene, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("SelectModeView", View);
        Assert.Empty(errors);
    }

    [Fact]
    public void SurvivalBringsANewOpponentAfterEachKoUntilFourAreBeaten()
    {
        BootToMenu();
        ChooseMode(GameMode.SURVIVAL);
        Assert.Equal("ArcadeView", View);
        Do("tap ArcadeView.OnFight");
        Do("tap BoosterDialog.OnNext");
        Started();
        // Every opponent name seen in this run. Each new one must be absent from the list, so no
        // opponent repeats.
        List<string> met = new List<string> { npc.name };
        for (int beaten = 0; beaten < 4; beaten++)
        {
            NpcControl last = npc;
            Ko();
            // The beaten opponent can still exist, so the wait is for some other NpcControl that
            // has reached idle.
            RunUntil(() => UnityEngine.Object.FindObjectsOfType<NpcControl>().Any(n => n != last && n.stateID == StateID.IdleStateID), 15f);
            npc = UnityEngine.Object.FindObjectsOfType<NpcControl>().First(n => n != last);
            Assert.DoesNotContain(npc.name, met);
            Assert.NotEqual("NPC_FIGHTER_1", npc.name);
            met.Add(npc.name);
        }
        Assert.True(Game.CheckEndSurvivalMode());
        Ko();
        RunUntil(() => View == "RewardView", 10f);
        Assert.Contains("LBL_TITLE: YOU WIN", Commands.Show());
        // After four beaten, x600 equals (2 × 4 − 2) × 100, following the survival rule in the
        // last test.
        Assert.Contains("LBL_REWARD: x600", Commands.Show());
        Assert.Equal(1, SingletonMono<DataManager>.I.GetDailyMission(MissionName.SURVIVALGAMEMODE).number);
        Assert.Empty(errors);
    }

    [Fact]
    public void VersusFightsThePickedFightersOnThePickedStage()
    {
        BootToMenu();
        ChooseMode(GameMode.VERSUS);
        Assert.Equal("VersusView", View);
        Pick(2);
        Do("tap VersusView.OnP1ChooseDone");
        Pick(4);
        // Once P1 has taken record 2, that tile is inactive for P2, so picking it fails with this
        // exact message.
        Assert.Equal("no active button BTN_CHOOSE", Assert.Throws<ArgumentException>(() => Pick(2)).Message);
        // The stage drawn when the view opened is shown, and each change takes the next one.
        int drawn = Game.map;
        // Stage n shows as MAP_(n+1). If map 2 was drawn, MAP_3 shows, and the change gives (3 %
        // 3) + 1 = MAP_1.
        Assert.Contains("stageName: MAP_" + (drawn + 1), Commands.Show());
        Do("tap VersusView.OnChangeStage");
        Assert.Contains("stageName: MAP_" + ((drawn + 1) % 3 + 1), Commands.Show());
        while (Game.map != 1) Do("tap VersusView.OnChangeStage");
        Do("tap VersusView.OnP2ChooseDone");
        Do("tap BoosterDialog.OnNext");
        Started();
        Assert.Equal(Level(2).name + "(Clone)", player.currentPowerData.name);
        Assert.Equal(Level(4).name + "(Clone)", npc.currentPowerData.name);
        Assert.StartsWith("MAP_2", UnityEngine.Object.FindObjectOfType<MapInfo>().name);
        Lose();
        Assert.Equal(1, SingletonMono<DataManager>.I.GetDailyMission(MissionName.VERSUSGAMEMODE).number);
        Assert.Empty(errors);
    }

    [Fact]
    public void EachMatchOfARunStartsItsFightersFromTheDataAsWritten()
    {
        Fight(GameMode.STORY);
        // The player starts at 1200 while the record-5 asset holds 1000. The asset must still read
        // 1000 after the match so that the next match starts from the same data.
        Assert.Equal(1200, player.HP);
        Assert.Equal(1000, Level(5).maxHP);
        PlayerControl first = player;
        // The empty callback leaves the views alone. Waiting for the first player to become null
        // keeps Started from finding the old fighter.
        SingletonMono<GlobalGUI>.I.loadBattle.EnterBattle(() => { });
        RunUntil(() => first == null, 5f);
        Started();
        Assert.Equal(1200, player.HP);
        Assert.Equal(1000, npc.HP);
        Assert.Empty(errors);
    }

    [Fact]
    public void TrainingSpendsNoBoosterAndRefillsThePlayerAtAFifth()
    {
        BootToMenu();
        // A power booster is in stock, so the unchanged stock at the end shows that training used
        // none.
        Save.boostPower = 2;
        Do("tap MenuView.OnStartGame", 2f);
        Do("tap SelectModeView.OnSelectMode 3");
        Assert.DoesNotContain("DIFFICULTY", Commands.Show());
        Assert.DoesNotContain("LBL_REWARD", Commands.Show());
        Do("tap SelectModeView.OnGo", 2f);
        Do("tap VersusView.OnP1ChooseDone");
        Do("tap VersusView.OnP2ChooseDone");
        Assert.DoesNotContain("dialog:", Commands.Show());
        Assert.Equal("PrepareFightView", View);
        Started();
        Assert.Equal(2, Save.boostPower);
        Assert.False(Game.BoostPower);

        // The refill threshold is a fifth of 1200, which is 240. At 241 the HP is kept; at 240 it
        // jumps back to full.
        player.HP = 241;
        Assert.Equal(241, player.HP);
        player.HP = 240;
        Assert.Equal(1200, player.HP);
        Assert.Contains("p1Hub: HP 1.00", Commands.Show());
        Assert.Empty(errors);
    }

    [Fact]
    public void BoostersInStockAreSpentAndAVideoAddsThreeOfOneWithNone()
    {
        BootToMenu();
        // Power and HP have one each in stock and KI has none. So the dialog offers USE for power
        // and a video for KI, and Remain reads 0.
        Save.boostPower = 1;
        Save.boostHp = 1;
        ChooseMode(GameMode.STORY);
        Do("tap ArcadeView.OnFight");
        string show = Commands.Show();
        Assert.Contains("LBL_USE_POWER: USE", show);
        Assert.Contains("LBL_REMAIN_KI: Remain: 0", show);
        Assert.Contains("LBL_USE_KI: WATCH ADS", show);

        Do("tap BoosterDialog.AdsBoost 2");
        Assert.Contains("msg: Watch ads to have FULL KI for 3 matchs!!", Commands.Show());
        Do("click optionButton");
        Assert.Contains("LBL_REMAIN_KI: Remain: 3", Commands.Show());
        // These select all three boosters. Spending takes one power, one HP and one of the three
        // KI from the video, which leaves (0, 0, 2).
        Do("tap BoosterDialog.AdsBoost 0");
        Do("tap BoosterDialog.AdsBoost 1");
        Do("tap BoosterDialog.AdsBoost 2");
        Assert.Contains("LBL_USE_KI: USED", Commands.Show());
        Do("tap BoosterDialog.OnNext");
        Assert.Equal((0, 0, 2), (Save.boostPower, Save.boostHp, Save.boostKi));
        Started();

        // HP half again, full KI, and the opponent takes 1.3 times the damage.
        Assert.Equal(1800, player.HP);
        Assert.Contains("p1Hub: HP 1.00 KI 100%", Commands.Show());
        int hp = npc.HP;
        npc.OnGetHit(new HitData { hitType = HitType.Normal, hitDirection = HitDirection.Horizol, dame = 10, stunTime = 0.5f }, Vector3.zero);
        Assert.Equal(hp - 13, npc.HP);

        // Owners of the booster pack get all three for every match, without spending the stock.
        Do("tap InGameGUI.OnPause");
        Do("tap PauseView.OnExit", 3f);
        // With KI at zero, all three flags turning on while the stock stays (0, 0, 0) shows the
        // pack grants boosters without spending stock.
        Save.boostKi = 0;
        Singleton<GameDataManager>.I.BuyIAPPack("com.dragon.booster", 0);
        // Exiting a fight ends on SelectModeView, so the mode choice is made without going through
        // the menu.
        Do("tap SelectModeView.OnSelectMode 0");
        Do("tap SelectModeView.OnGo", 2f);
        Do("tap ArcadeView.OnFight");
        Assert.Contains("dialog: BoosterDialogAfterBuyIAP", Commands.Show());
        Do("tap BoosterDialogAfterBuyIAP.OnNext");
        Assert.True(Game.BoostPower && Game.BoostHp && Game.BoostKi);
        Assert.Equal((0, 0, 0), (Save.boostPower, Save.boostHp, Save.boostKi));
        Assert.Equal("PrepareFightView", View);
        Assert.Empty(errors);
    }

    [Fact]
    public void ALockedFighterIsPlayedOnceOnTrialThenOffersItsPackOrTheShop()
    {
        BootToMenu();
        ChooseMode(GameMode.STORY);
        Pick(21);
        // A locked fighter with its trial still unused is picked with no dialog. The trial is used
        // up when the booster dialog moves on.
        Assert.DoesNotContain("dialog:", Commands.Show());
        Do("tap ArcadeView.OnFight");
        Do("tap BoosterDialog.OnNext");
        Assert.False(Singleton<GameDataManager>.I.IsTrialAvailable());
        Started();
        Assert.Equal(Level(21).name + "(Clone)", player.currentPowerData.name);
        Lose();
        Assert.Contains("dialog: BuyFighterPackDialog (TrialFightDialog)", Commands.Show());
        Do("tap BuyFighterPackDialog.OnOK");
        Do("tap RewardView.OnMainMenu", 3f);
        Assert.Equal("SelectModeView", View);

        Do("tap SelectModeView.OnSelectMode 0");
        Do("tap SelectModeView.OnGo", 2f);
        // With the trial gone, picking the same fighter asks to unlock it, and the option opens
        // its pack's dialog.
        Pick(21);
        Assert.Contains("msg: This warrior hasn't unlocked!!", Commands.Show());
        Assert.Contains("optionText: UNLOCK NOW", Commands.Show());
        Do("click optionButton");
        Assert.Contains("dialog: BuyFighterPackDialog (BuyFighterPack1Dialog)", Commands.Show());
        Do("tap BuyFighterPackDialog.OnOK");

        // A fighter in none of the packs sends the player to the shop, from versus too.
        Do("tap ArcadeView.OnBack", 2f);
        Do("tap SelectModeView.OnSelectMode 1");
        Do("tap SelectModeView.OnGo", 2f);
        // Mode 1 leads to the versus list. Record 10 belongs to no pack, so the option goes to the
        // shop.
        Pick(10);
        Do("click optionButton", 2f);
        Assert.Equal("ShopView", View);
        Assert.Empty(errors);
    }

    [Fact]
    public void PauseStopsTheFightUntilResumeAndExitGoesBackToTheMenu()
    {
        Fight(GameMode.VERSUS);
        Do("tap InGameGUI.OnPause", 1f);
        Assert.Equal("PauseView", View);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("ExitText: EXIT", Commands.Show());
        Vector3 at = npc.transform.position, playerAt = player.transform.position;
        // A five-second hold of the stick while paused must move neither fighter, because the time
        // scale is zero.
        Do("axis 1 0", 5f);
        Assert.Equal((at, playerAt), (npc.transform.position, player.transform.position));

        Do("tap PauseView.OnResume", 1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("EmptyView", View);
        RunUntil(() => npc.transform.position != at && player.transform.position != playerAt, 10f);
        Do("axis 0 0");

        Do("tap InGameGUI.OnPause", 1f);
        Do("tap PauseView.OnExit");
        // The main-menu loading screen is already up right after the exit tap, before any frames
        // run.
        Assert.True(SingletonMono<GlobalGUI>.I.loadMainMenu.gameObject.activeSelf);
        EngineLoop.Run(3f);
        Assert.Equal(SceneIndex.MainScene, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("SelectModeView", View);
        Assert.Empty(errors);
    }

    [Fact]
    public void RebornByDiamondsOrVideoAtMostThreeTimesThenReplayAndADoubledClaim()
    {
        Fight(GameMode.VERSUS);
        Lose();
        Assert.Contains("LBL_TITLE: DEFEAT", Commands.Show());
        Do("tap RewardView.OnRebornDiamond");
        Assert.Contains("msg: Don't have enought diamond!!", Commands.Show());
        Do("tap MessageDialog.OnBack");
        SingletonMono<DataManager>.I.AddDiamond(7);
        // Seven added diamonds leave 2 after paying for the reborn. The reborn restores half of
        // 1200, which is 600.
        Do("tap RewardView.OnRebornDiamond", 1f);
        Assert.Equal(2, SingletonMono<DataManager>.I.diamond);
        Assert.Equal(600, player.HP);
        Started();

        Lose();
        Do("tap RewardView.OnReborn", 1f);
        // A video reborn restores a fifth of 1200, which is 240. After one diamond reborn and two
        // video reborns the REBORN options are gone.
        Assert.Equal(240, player.HP);
        Assert.Equal(1, SingletonMono<DataManager>.I.GetDailyMission(MissionName.REBORNGAMEMODE).number);
        Started();
        Lose();
        Do("tap RewardView.OnReborn", 1f);
        Started();
        Lose();
        Assert.DoesNotContain("REBORN", Commands.Show());
        Assert.Contains("LBL_MAIN_MENU: MAIN MENU", Commands.Show());

        // Replay starts the same match afresh; a claim after the offered video pays a win's reward
        // and, as the player was never hit, the perfect-win bonus twice.
        Do("tap RewardView.OnReplay", 3f);
        Assert.Equal("PrepareFightView", View);
        Started();
        Assert.Equal(("Player_FIGHTER_6", "NPC_FIGHTER_1"), (player.name, npc.name));
        Assert.Equal(0, SingletonMono<InGameManager>.I.RebornCounter);
        int zeni = SingletonMono<DataManager>.I.zeni;
        // The opponent drops without the player ever being hit. So the win pays 100 plus the 5
        // bonus, and claiming with the video pays (100 + 5) × 2 = 210.
        npc.HP = 0;
        RunUntil(() => View == "RewardView", 10f);
        Do("tap RatingDialog.OnNo");
        Assert.Contains("LBL_REWARD: x100", Commands.Show());
        Assert.Contains("LBL_BONUS: x5", Commands.Show());
        Do("tap RewardView.OnClaim");
        Do("click optionButton", 3f);
        Assert.Equal(zeni + 210, SingletonMono<DataManager>.I.zeni);
        Assert.Equal("SelectModeView", View);
        Assert.Empty(errors);
    }

    [Fact]
    public void RewardsFollowModeDifficultyAndBeatenCountAndTheDrawSkipsThePlayerComingSoonAndBeaten()
    {
        // Only the config tables are loaded; nothing is booted. The GameManager methods are called
        // directly.
        LoadConfig();
        GameManager game = Game;
        (GameMode, GameDifficult, int)[] rewards = { (GameMode.STORY, GameDifficult.EASY, 100),
            (GameMode.VERSUS, GameDifficult.HARD, 200), (GameMode.STORY, GameDifficult.EXPERT, 300) };
        foreach (var (mode, difficult, reward) in rewards)
        {
            game.gameMode = mode;
            game.gameDifficult = difficult;
            Assert.Equal(reward, game.GetZenieReward());
        }

        // Survival pays by the beaten count: nothing, half, twice, then (2n - 2) times the base.
        game.gameMode = GameMode.SURVIVAL;
        game.gameDifficult = GameDifficult.MEDIUM;
        game.player = 5;
        // Marks record 10 as coming soon, so the draw must never return it.
        ConfigDataManager.configFighter.records[10].price_type = CurrencyType.COMMING_SOON;
        HashSet<int> drawn = new HashSet<int>();
        for (int run = 0; run < 40; run++)
        {
            game.ResetNewMatch();
            List<int> beaten = new List<int>();
            // At MEDIUM the base is 150: 0, then half (75), then twice (300), then (2n − 2) × 150
            // for n = 3 and 4, giving 600 and 900.
            int[] pays = { 0, 75, 300, 600, 900 };
            for (int count = 0; count < 5; count++)
            {
                Assert.Equal(pays[count], game.GetZenieReward());
                Assert.Equal(count == 4, game.CheckEndSurvivalMode());
                Assert.DoesNotContain(game.npc, beaten);
                drawn.Add(game.npc);
                beaten.Add(game.npc);
                // Four draws after the first give five opponents per run. The end check turns true
                // only once four have been beaten.
                if (count < 4) game.NextEnemy();
            }
        }
        Assert.DoesNotContain(5, drawn);
        Assert.DoesNotContain(10, drawn);
        // Forty runs must draw at least one record above the player's index 5, so the draw reaches
        // past the player's slot rather than stopping at it.
        Assert.Contains(drawn, i => i > 5);
    }
}
