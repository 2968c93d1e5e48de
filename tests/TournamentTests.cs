/*
 * Tests tournament mode through the game's UI commands, scene objects and the TournamentManager
 * singleton. They cover the bracket draw, advancing or losing, revivals, rewards, difficulty
 * changes and replaying saved data. Most tests boot to the menu and then call the helpers in
 * order: OpenTournament, Join, Fight, then Ko on either fighter, checking the manager's lists
 * against the bracket slots after each step. The last two tests only load config and feed JSON to
 * SetData, so they check the manager's rules without any view.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class TournamentTests : GameTest
{
    /// <summary>
    /// Each of these properties looks up its singleton or scene object on every access, so after
    /// EngineLoop.Reset and Boot they point at the new instances.
    /// </summary>
    static TournamentManager Tm => Singleton<TournamentManager>.I;
    static GameManager Game => SingletonMono<GameManager>.I;
    static DataManager Data => SingletonMono<DataManager>.I;
    static ViewIndex CurrentView => SingletonMono<ViewManager>.I.currentViewIndex;
    /// <summary>
    /// This is a fraction of full HP, so the revival checks compare it with 0.2f and 0.5f.
    /// </summary>
    static float Hp => SingletonMono<InGameGUI>.I.p1Hub.IMG_HP.fillAmount;
    static TournamentMainView Bracket => Object.FindObjectOfType<TournamentMainView>();

    /// <summary>Main menu, tournament mode, GO: the fighter choice, or the bracket of a running tournament.</summary>
    static void OpenTournament()
    {
        Do("tap MenuView.OnStartGame", 2f);
        Go();
    }

    /// <summary>Tournament mode and GO on the mode menu.</summary>
    static void Go()
    {
        Do("tap SelectModeView.OnSelectMode 5");
        Do("tap SelectModeView.OnGo", 2f);
    }

    static string Icon(string fighter)
    {
        // Maps a fighter name to the image name of its first config record, which is the sprite
        // name the bracket slots show.
        return ConfigDataManager.configFighter.records.Find(r => r.name == fighter).image;
    }

    /// <summary>Touches the fighter's tile in the fighter choice, then FIGHT.</summary>
    static void Join(string fighter)
    {
        Do("click BTN_CHOOSE " + Icon(fighter));
        Do("tap ArcadeView.OnFight", 2f);
        // A successful join always lands on the bracket, so every caller can rely on it.
        Assert.Equal(ViewIndex.TournamentMainView, CurrentView);
    }

    /// <summary>FIGHT on the bracket, until both fighters stand ready in the battle.</summary>
    static PlayerControl Fight()
    {
        Do("click FightButton", 8f);
        PlayerControl player = Object.FindObjectOfType<PlayerControl>();
        // Steps at most 300 frames until the player reaches the idle state; if that never happens
        // the player is returned anyway and later asserts fail instead.
        for (int i = 0; i < 300 && player.stateID != StateID.IdleStateID; i++) EngineLoop.Step();
        return player;
    }

    static void Ko(BaseCharacter fighter)
    {
        // Zero HP alone does not finish the match; running 9f lets the KO, result handling and
        // view change happen before the caller asserts.
        fighter.HP = 0;
        EngineLoop.Run(9f);
    }

    static int LostSlots(TournamentFighterUI[] slots)
    {
        // A slot counts as lost when its lose marker is active.
        return slots.Count(s => s.LoseImage.gameObject.activeSelf);
    }

    [Fact]
    public void PickingAFighterForTheTournamentJoinsADrawnBracketAtTheChosenDifficulty()
    {
        BootToMenu();
        Do("tap MenuView.OnStartGame", 2f);
        Do("tap SelectModeView.OnSelectMode 5");
        // One difficulty change before GO makes this run MEDIUM, as checked below.
        Do("tap SelectModeView.OnDifficultChange");
        Do("tap SelectModeView.OnGo", 2f);
        Assert.Equal(ViewIndex.TournamentChooseFighterView, CurrentView);
        Join("FIGHTER_3");

        // 15 drawn opponents, none twice and never the player's fighter, then the player.
        List<string> bracket = Tm.GetFighterListAtRound(0);
        // Sixteen distinct names means the 15 opponents and the player never repeat.
        Assert.Equal(16, bracket.Distinct().Count());
        Assert.Equal("FIGHTER_3", bracket[15]);
        Assert.Equal(GameDifficult.MEDIUM, Tm.CurrentDifficult);
        // No round-1 list exists until a match is decided.
        Assert.Null(Tm.GetFighterListAtRound(1));

        // The slots take the draw mirrored, the player's first; later rounds show the question mark.
        Assert.Equal(bracket.Select(Icon).Reverse(), Bracket.FightersRound0.Select(s => s.FighterIcon.sprite.name));
        Assert.Equal(SingletonMono<GlobalGUI>.I.PlayerTournamentBGSprite, Bracket.FightersRound0[0].GetComponent<Image>().sprite);
        Assert.All(Bracket.FightersRound1, s => Assert.Equal(SingletonMono<GlobalGUI>.I.QuestionSprite, s.FighterIcon.sprite));
        Assert.Equal(0, LostSlots(Bracket.FightersRound0));
        // Show returns a text dump of labels as "name: text", which the Contains checks search.
        string show = Commands.Show();
        Assert.Contains("LBL_FIGHT: FIGHT", show);
        Assert.Contains("CoinReward: Champion Reward:     x50", show);
    }

    [Fact]
    public void AWinMovesThePlayerOnALossEndsTheRunAndTheRunSurvivesARestart()
    {
        BootToMenu();
        OpenTournament();
        Join("FIGHTER_3");
        // The player at index 15 is paired with index 14, so that is the first opponent.
        string opponent = Tm.GetFighterListAtRound(0)[14];
        Fight();
        // Game.npc is an index into the fighter config records.
        Assert.Equal(opponent, ConfigDataManager.configFighter.records[Game.npc].name);

        // A KO of the opponent goes back to the bracket: half of round 1 is out, the player plays on.
        Ko(Object.FindObjectOfType<NpcControl>());
        Assert.Equal(ViewIndex.TournamentMainView, CurrentView);
        Assert.Equal(1, Tm.GetRound());
        List<string> round1 = Tm.GetFighterListAtRound(1);
        // Pair (14,15) feeds round-1 index 15/2 = 7.
        Assert.Equal("FIGHTER_3", round1[7]);
        Assert.DoesNotContain(opponent, round1);
        // All eight round-0 pairs are decided at once, one loser each; slot 1 mirrors bracket[14],
        // the beaten opponent.
        Assert.Equal(8, LostSlots(Bracket.FightersRound0));
        Assert.True(Bracket.FightersRound0[1].LoseImage.gameObject.activeSelf);
        Assert.Equal(round1.Select(Icon).Reverse(), Bracket.FightersRound1.Select(s => s.FighterIcon.sprite.name));

        // Reset followed by Boot is a restart: reopening lands on the bracket instead of the
        // fighter choice, and round 1 matches the list from before.
        EngineLoop.Reset();
        Boot();
        OpenTournament();
        Assert.Equal(ViewIndex.TournamentMainView, CurrentView);
        Assert.Equal(round1, Tm.GetFighterListAtRound(1));

        // A KO of the player, then the tournament button: the run is over and QUIT ends it.
        Ko(Fight());
        Assert.Equal(ViewIndex.TournamentRewardView, CurrentView);
        Do("click TournamentButton", 6f);
        Assert.Equal(ViewIndex.TournamentMainView, CurrentView);
        // After the player's loss the run jumps to round 4, the remaining pairs having been
        // settled (see the last bracket test).
        Assert.Equal(4, Tm.GetRound());
        Assert.False(Tm.IsPlayerAlive());
        // The player sits at round1[7], which mirrors to round-1 slot 0.
        Assert.True(Bracket.FightersRound1[0].LoseImage.gameObject.activeSelf);
        Assert.Equal(1, LostSlots(Bracket.FightersRound3));
        // Once the run is over, surrender is hidden and FIGHT reads QUIT, which leaves the
        // tournament.
        Assert.False(Bracket.SurrenderButton.gameObject.activeSelf);
        Assert.Contains("LBL_FIGHT: QUIT", Commands.Show());
        Do("click FightButton", 2f);
        Assert.Equal(ViewIndex.SelectModeView, CurrentView);
        Assert.False(Tm.IsOnTournament());
    }

    [Fact]
    public void ALossOffersOneRevivalByVideoOrByFiveDiamonds()
    {
        BootToMenu();
        OpenTournament();
        Join("FIGHTER_3");
        PlayerControl player = Fight();
        Ko(player);
        TournamentRewardView view = Object.FindObjectOfType<TournamentRewardView>();
        Assert.True(view.RebornAdsButton.gameObject.activeSelf);
        Assert.True(view.RebornDiamondButton.gameObject.activeSelf);
        Assert.Contains("TitleText: YOU LOSE", Commands.Show());
        // The video revival restores 0.2 of full HP and counts one REBORNGAMEMODE daily mission.
        Do("tap TournamentRewardView.OnReborn", 1f);
        Assert.Equal(0.2f, Hp);
        Assert.Equal(1, Data.GetDailyMission(MissionName.REBORNGAMEMODE).number);
        Ko(Object.FindObjectOfType<NpcControl>());
        Assert.Equal(1, Tm.GetRound());

        // Next round: 4 diamonds are refused, 5 pay a revival to half HP; a second KO offers none.
        player = Fight();
        Ko(player);
        // The balance ends at 0 after adding 4 and then 1, so a diamond revival costs exactly 5
        // and four are refused.
        Data.AddDiamond(4);
        Do("tap TournamentRewardView.OnRebornDiamond");
        Assert.Contains("msg: Don't have enought diamond!!", Commands.Show());
        Assert.Equal(ViewIndex.TournamentRewardView, CurrentView);
        Do("tap MessageDialog.OnBack");
        Data.AddDiamond(1);
        Do("tap TournamentRewardView.OnRebornDiamond", 1f);
        Assert.Equal(0, Data.diamond);
        Assert.Equal(0.5f, Hp);
        // The KO after the diamond revival in this match shows neither revival button.
        Ko(player);
        view = Object.FindObjectOfType<TournamentRewardView>();
        Assert.False(view.RebornAdsButton.gameObject.activeSelf);
        Assert.False(view.RebornDiamondButton.gameObject.activeSelf);
        Do("click TournamentButton", 6f);
        Assert.False(Tm.IsPlayerAlive());
    }

    [Fact]
    public void TheChampionClaimsTheRewardOfTheDifficultyOnce()
    {
        BootToMenu();
        OpenTournament();
        Join("FIGHTER_3");
        // Three wins recorded straight on the manager skip to round 3, the final, without playing.
        for (int i = 0; i < 3; i++) Tm.PlayerEndGame(true);
        Fight();
        // An easy tournament's final is played at the medium level.
        Assert.Contains(ConfigDataManager.configAI.GetAiLevel((int)GameDifficult.MEDIUM), r => r.id == Game.GetEnemyAILevel());
        Ko(Object.FindObjectOfType<NpcControl>());
        // After the final is won, the final slot shows the player's icon and FIGHT becomes CLAIM
        // REWARD.
        Assert.Equal(Icon("FIGHTER_3"), Bracket.FighterFinal.FighterIcon.sprite.name);
        Assert.Contains("LBL_FIGHT: CLAIM REWARD", Commands.Show());
        int zeni = Data.zeni;
        Do("click FightButton");
        Assert.Contains("msg: You have win 25 Coin!!", Commands.Show());
        // An easy first win pays 25 coins, the EASY amount in the reward table of the last test.
        Assert.Equal(zeni + 25, Data.zeni);
        Do("tap MessageDialog.OnBack", 2f);
        Assert.Equal(ViewIndex.SelectModeView, CurrentView);
        Assert.False(Tm.IsOnTournament());

        // On the hardest difficulty the champion wins the reward fighter while it is locked, then diamonds.
        for (int i = 0; i < 3; i++) Do("tap SelectModeView.OnDifficultChange");
        int diamonds = Data.diamond;
        foreach (var (reward, fighter) in new[] { ("Great Fighter SSJ4", true), ("100 Diamond", false) })
        {
            Go();
            Join("FIGHTER_3");
            Assert.Equal(fighter, Bracket.FighterReward.activeSelf);
            // Four recorded wins make the player champion; surrendering goes back to the mode menu
            // and keeps the run, so Go reopens its bracket to claim.
            for (int i = 0; i < 4; i++) Tm.PlayerEndGame(true);
            Do("click SurrenderButton", 2f);
            Go();
            Do("click FightButton");
            Assert.Contains("msg: You have win " + reward + "!!", Commands.Show());
            Do("tap MessageDialog.OnBack", 2f);
        }
        // The first run unlocked the reward fighter, and the second run added 100 diamonds.
        Assert.True(Data.IsUnlockCharacter(TournamentMainView.sFighterRewardName));
        Assert.Equal(diamonds + 100, Data.diamond);
    }

    [Fact]
    public void AnotherDifficultyAsksBeforeItSurrendersTheRunAndAPauseQuitEndsIt()
    {
        BootToMenu();
        OpenTournament();
        Join("FIGHTER_3");
        // Surrender leaves the run open, so choosing another difficulty asks before resetting.
        Do("click SurrenderButton", 2f);
        Assert.Equal(ViewIndex.SelectModeView, CurrentView);
        Assert.True(Tm.IsOnTournament());
        Do("tap SelectModeView.OnSelectMode 5");
        Do("tap SelectModeView.OnDifficultChange");
        Do("tap SelectModeView.OnGo");
        Assert.Contains("msg: You have change Tournament difficult!!. Do you want to reset Tournament!!", Commands.Show());
        // Backing out keeps both the old difficulty and the run.
        Do("tap MessageWithOptionDialog.OnBack");
        Assert.Contains("LBL_DIFFICULT: DIFFICULTY: EASY", Commands.Show());
        Assert.True(Tm.IsOnTournament());
        Do("tap SelectModeView.OnDifficultChange");
        Do("tap SelectModeView.OnGo");
        // The confirm option ends the old run, and the new join starts at the changed MEDIUM
        // difficulty.
        Do("click optionButton", 2f);
        Assert.False(Tm.IsOnTournament());
        Join("FIGHTER_3");
        Assert.Equal(GameDifficult.MEDIUM, Tm.CurrentDifficult);

        // QUIT TOURNAMENT in the pause view counts the match as lost and ends the run.
        Fight();
        Do("tap InGameGUI.OnPause", 1f);
        Assert.Contains("ExitText: QUIT TOURNAMENT", Commands.Show());
        Do("tap PauseView.OnExit", 6f);
        Assert.Equal(ViewIndex.TournamentMainView, CurrentView);
        Assert.False(Tm.IsPlayerAlive());
        Assert.Contains("LBL_FIGHT: QUIT", Commands.Show());
    }

    [Fact]
    public void TheBracketReplaysItsResultsAndListedBotsBeatOthers()
    {
        LoadConfig();
        // Sixteen names: Boss1, FIGHTER_1, FIGHTER_2 and Boss2, then FIGHTER_4 to FIGHTER_14
        // (Range(4, 11) gives 11), then the player last. The empty ResultList means no match has
        // been played.
        string[] draw = new[] { "Boss1", "FIGHTER_1", "FIGHTER_2", "Boss2" }.Concat(Enumerable.Range(4, 11).Select(i => "FIGHTER_" + i)).Append("FIGHTER_3").ToArray();
        Tm.SetData(JsonUtility.ToJson(new TournamentManager.SaveGameData { FighterListIndex = draw, ResultList = new List<int>() }));
        // Pairs (0,1) and (2,3) yield Boss1 and Boss2, so the listed bots beat the others, and the
        // player's win puts it at index 7.
        Tm.PlayerEndGame(true);
        List<string> round1 = Tm.GetFighterListAtRound(1);
        Assert.Equal(new[] { "Boss1", "Boss2" }, round1.Take(2));
        Assert.Equal("FIGHTER_3", round1[7]);
        Assert.Equal(8, round1.Distinct().Count());
        Assert.Null(Tm.GetFighterListAtRound(2));
        // The next opponent is the player's round-1 partner, round1[6].
        Assert.Equal(round1[6], ConfigDataManager.configFighter.records[Tm.GetEnemyIndex()].name);

        // A loss settles every later pair for its first fighter and ends the run.
        Tm.PlayerEndGame(false);
        Assert.Equal(4, Tm.GetRound());
        Assert.False(Tm.IsPlayerAlive());
        // Every later pair is won by its first fighter, so round 2 takes the even round-1 indices
        // and round 4 holds only round1[0].
        Assert.Equal(new[] { round1[0], round1[2], round1[4], round1[6] }, Tm.GetFighterListAtRound(2));
        Assert.Equal(new[] { round1[0] }, Tm.GetFighterListAtRound(4));
    }

    [Fact]
    public void RewardsPayTheFirstWinColumnUntilWonAndOpponentsToughenByRound()
    {
        LoadConfig();
        // An older save with fewer difficulties is padded: unlisted ones are not won yet.
        Tm.SetData("{\"IsFirstWinMode\": [false, true]}");
        GameDifficult[] all = { GameDifficult.EASY, GameDifficult.MEDIUM, GameDifficult.HARD, GameDifficult.EXPERT };
        // Not won pays 25, 50, 50 and 100; won pays 5, 8, 5 and 10, so with MEDIUM won the values
        // are 25, 8, 50, 100.
        Assert.Equal(new[] { 25, 8, 50, 100 }, all.Select(Tm.GetDiamondReward));
        Tm.SetData("{\"IsFirstWinMode\": [true, false, true, true]}");
        Assert.Equal(new[] { 5, 50, 5, 10 }, all.Select(Tm.GetDiamondReward));

        // The opponent's level grows with the round; a run that is over stays at the final's.
        Game.gameDifficult = GameDifficult.MEDIUM;
        // Sets only the round through JSON; the level also depends on Game.gameDifficult, set
        // before each call.
        GameDifficult Level(int round)
        {
            Tm.SetData("{\"Round\": " + round + "}");
            return Tm.GetAILevel();
        }
        // At MEDIUM, rounds 0 and 1 stay MEDIUM while rounds 2 to 4 are HARD, so round 4 (a
        // finished run) keeps the final's level.
        Assert.Equal(new[] { GameDifficult.MEDIUM, GameDifficult.MEDIUM, GameDifficult.HARD, GameDifficult.HARD, GameDifficult.HARD }, Enumerable.Range(0, 5).Select(Level));
        Game.gameDifficult = GameDifficult.EASY;
        // EASY at round 1 and EXPERT at round 0 both stay at the game difficulty.
        Assert.Equal(GameDifficult.EASY, Level(1));
        Game.gameDifficult = GameDifficult.EXPERT;
        Assert.Equal(GameDifficult.EXPERT, Level(0));
    }
}
