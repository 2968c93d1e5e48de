using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FightTests : GameTest
{
    PlayerControl player;
    NpcControl npc;


    void FindFighters()
    {
        player = UnityEngine.Object.FindObjectOfType<PlayerControl>();
        npc = UnityEngine.Object.FindObjectOfType<NpcControl>();
    }

    /// <summary>Boots a save that has seen the tutorial, then enters the battle as the fight views do.</summary>
    void StartMatch(GameMode mode, int fighter, int opponent)
    {
        BootToMenu();
        GameManager game = SingletonMono<GameManager>.I;
        game.gameMode = mode;
        game.player = fighter;
        game.npc = opponent;
        SingletonMono<GlobalGUI>.I.loadBattle.EnterBattle(() => ViewManager.SwitchView(ViewIndex.EmptyView));
        EngineLoop.Run(6f);
        FindFighters();
    }

    /// <summary>Walks up to the opponent.</summary>
    void Approach()
    {
        RunUntil(() =>
        {
            float dx = npc.transform.position.x - player.transform.position.x;
            Commands.Run(Mathf.Abs(dx) < 35 ? "axis 0 0" : dx > 0 ? "axis 1 0" : "axis -1 0");
            return Mathf.Abs(dx) < 35 && player.stateID == StateID.IdleStateID;
        }, 5f);
    }

    /// <summary>Walks up to the opponent and attacks it again and again.</summary>
    void AttackUntilKo(float seconds)
    {
        for (float t = 0; t < seconds && !npc.isDead; t += 0.25f)
        {
            float dx = npc.transform.position.x - player.transform.position.x;
            Do(Mathf.Abs(dx) > 40 ? (dx > 0 ? "axis 1 0" : "axis -1 0") : "axis 0 0");
            Do("press ATK", 0.25f);
        }
        Do("axis 0 0");
        Assert.True(npc.isDead);
    }

    /// <summary>While charging, charges on to full KI and transforms.</summary>
    void Transform()
    {
        RunUntil(() => player.KI >= 100, 4f);
        Do("release CHARGE", 0.2f);
        Do("hold CHARGE", 1.5f);
    }

    /// <summary>While charging, fires the ultimate: one of that kind, and it hits.</summary>
    void Ultimate(Type kind)
    {
        int hp = npc.HP;
        Do("press KI", 2.5f);
        Assert.Equal(kind, player.ultimateMoveState.GetType());
        Assert.True(npc.HP < hp);
    }

    static HitData Hit(HitType type, int dame, bool canCounter = false)
    {
        return new HitData { hitType = type, hitDirection = HitDirection.Horizol, dame = dame, stunTime = 0.5f, canCounter = canCounter };
    }

    [Fact]
    public void TheTutorialMatchRunsFromItsIntroToAKoAndTheMainMenu()
    {
        Boot(2f);
        FindFighters();
        InGameGUI gui = SingletonMono<InGameGUI>.I;
        Assert.Equal("Player_FIGHTER_6", player.name);
        Assert.Equal("NPC_FIGHTER_1", npc.name);
        Assert.Equal("Tranform_2_2", player.GetComponentInChildren<SkeletonAnimation>().AnimationName);
        Assert.Equal(StateID.NullStateID, player.stateID);
        Assert.False(gui.menuBtn.activeSelf);

        EngineLoop.Run(3f);
        Assert.Equal(StateID.IdleStateID, player.stateID);
        Assert.True(gui.menuBtn.activeSelf);
        Assert.Contains("p1Hub: HP 1.00 KI 50%", Commands.Show());

        AttackUntilKo(90f);
        Assert.Equal(player.winState, player.currentState);
        Assert.Equal(npc.deadState, npc.currentState);
        Assert.True(SingletonMono<GameManager>.I.isWin);
        Assert.Contains("p2Hub: HP 0.00", Commands.Show());
        EngineLoop.Run(1.5f);
        Assert.True(gui.koImg.gameObject.activeSelf);

        // A won tutorial goes straight back to the main menu, and so does the next start.
        EngineLoop.Run(8f);
        Assert.Equal(SceneIndex.MainScene, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(ViewIndex.MenuView, SingletonMono<ViewManager>.I.currentViewIndex);
        Assert.Empty(errors);
        EngineLoop.Reset();
        Boot();
        Assert.Equal(ViewIndex.MenuView, SingletonMono<ViewManager>.I.currentViewIndex);
    }

    [Fact]
    public void LeftAloneThePlayerLosesAndARevivedWinPaysTheZeniReward()
    {
        StartMatch(GameMode.VERSUS, 5, 0);
        RunUntil(() => npc.currentState == npc.moveState, 20f);
        RunUntil(() => player.HP < 1200, 20f);
        RunUntil(() => player.isDead, 120f);
        Assert.Equal(npc.winState, npc.currentState);
        EngineLoop.Run(7f);
        string show = Commands.Show();
        Assert.Contains("view: RewardView", show);
        Assert.Contains("LBL_TITLE: DEFEAT", show);

        // A revive by video resumes the fight; a KO of the opponent then pays the mode's reward.
        Do("tap RewardView.OnReborn", 1f);
        Assert.Equal(240, player.HP);
        RunUntil(() => player.stateID == StateID.IdleStateID, 5f);
        int zeni = SingletonMono<DataManager>.I.zeni;
        npc.HP = 30;
        AttackUntilKo(30f);
        EngineLoop.Run(7f);
        show = Commands.Show();
        Assert.Contains("LBL_TITLE: YOU WIN", show);
        Assert.Contains("LBL_REWARD: x100", show);
        Do("tap RatingDialog.OnNo");
        Assert.Empty(errors);
        Do("tap RewardView.OnClaim");
        Do("tap MessageWithOptionDialog.OnBack", 2f);
        Assert.Equal(SceneIndex.MainScene, SceneManager.GetActiveScene().buildIndex);
        EngineLoop.Reset();
        Boot();
        Assert.Equal(zeni + 100, SingletonMono<DataManager>.I.zeni);
    }

    [Fact]
    public void ThePlayersMovesRunThroughTheirStates()
    {
        StartMatch(GameMode.TRANING, 5, 0);
        Approach();
        int hp = npc.HP;
        for (int i = 0; i < 4; i++)
        {
            Do("press ATK", 0.25f);
            Assert.Equal(player.atkComboState[i], player.currentState);
        }
        RunUntil(() => player.stateID == StateID.IdleStateID, 1f);
        Assert.Equal(hp - 100, npc.HP);
        Assert.Equal(npc.hitHardState, npc.currentState);
        Do("press TELEPORT");
        Assert.Equal(player.dashState, player.currentState);
        EngineLoop.Run(1f);
        Assert.Equal(hp - 140, npc.HP);
        Do("press KI");
        Assert.Equal(player.normalMoveState, player.currentState);
        RunUntil(() => npc.HP == hp - 155, 1.5f);
        Do("hold BLOCK", 0.5f);
        Assert.Equal(player.blockState, player.currentState);
        Do("release BLOCK", 0.2f);

        // While charging, KI fires the ultimate; a new charge at full KI transforms.
        Do("hold CHARGE");
        Assert.Equal(player.chargeEnergyState, player.currentState);
        RunUntil(() => player.KI >= 50, 1f);
        Ultimate(typeof(PlayerUltimateMoveState));
        Transform();
        Assert.Equal("FIGHTER_6_L2", player.currentPowerData.animatorController);
        Assert.Equal(1680, player.HP);
        Do("release CHARGE");

        // While charging, ATK is the super move and BLOCK the counter.
        Approach();
        hp = npc.HP;
        Do("hold CHARGE", 0.2f);
        Do("press ATK");
        Assert.Equal(player.superMoveState, player.currentState);
        EngineLoop.Run(1f);
        Assert.True(npc.HP < hp);
        Do("press BLOCK");
        Assert.Equal(player.counterState, player.currentState);
        Do("release BLOCK", 1f);
        RunUntil(() => player.KI >= 50, 2f);
        Ultimate(typeof(PlayerUltimateMoveS1State));

        // The other tutorial fighter fires the two other kinds of ultimate, before and after its
        // transformation.
        EngineLoop.Reset();
        StartMatch(GameMode.TRANING, 0, 5);
        Do("hold CHARGE", 0.2f);
        hp = npc.HP;
        Ultimate(typeof(PlayerUltimateMoveS2State));
        // Every one of the four blasts leaves before the move ends, and each hits.
        Assert.Equal(4 * 80, hp - npc.HP);
        Transform();
        RunUntil(() => player.KI >= 50, 2f);
        Ultimate(typeof(PlayerUltimateMoveS3State));

        // A hit while the ultimate charges ends it, and its dash-attack window with it.
        RunUntil(() => player.KI >= 50, 2f);
        Do("press KI", 0.3f);
        Assert.True(player.canBeDashAtk);
        player.OnGetHit(Hit(HitType.Normal, 1), Vector3.zero);
        Assert.Equal(player.hitNormalState, player.currentState);
        Assert.False(player.canBeDashAtk);

        // A second level's plain ultimate fires its beam too.
        EngineLoop.Reset();
        StartMatch(GameMode.TRANING, 2, 1);
        Do("hold CHARGE");
        Transform();
        Assert.Equal("FIGHTER_3_L2(Clone)", player.currentPowerData.name);
        Ultimate(typeof(PlayerUltimateMoveState));

        // On the last level a charge at full KI only idles, and letting go ends it, also after a
        // wind-up that was cut short.
        Do("release CHARGE", 0.5f);
        Do("hold CHARGE", 0.1f);
        Do("press ATK");
        Do("release CHARGE");
        RunUntil(() => player.stateID == StateID.IdleStateID, 3f);
        player.KI = player.currentPowerData.maxKI;
        Do("hold CHARGE", 0.2f);
        Assert.Equal(player.chargeEnergyState, player.currentState);
        Do("release CHARGE", 0.2f);
        Assert.Equal(player.idleState, player.currentState);
        Assert.Empty(errors);
    }

    [Fact]
    public void TheOpponentDecidesByItsRatesAndWhatThePlayerDoes()
    {
        StartMatch(GameMode.VERSUS, 5, 0);
        AIControl ai = npc.aiControl;
        ConfigAIRecord rates = ConfigDataManager.configAI.GetRecord(SingletonMono<GameManager>.I.GetEnemyAILevel());
        for (int i = 0; i < 20; i++)
        {
            Assert.False(ai.WillActive(0));
            Assert.True(ai.WillActive(100));
        }
        rates.atk_combo_rate = 100;
        Assert.Equal(TaskIndex.WantToAtk, ai.ChooseMeleeTask());
        rates.atk_combo_rate = 0;
        rates.atk_strong_rate = 100;
        Assert.Equal(TaskIndex.WantToStrongAtk, ai.ChooseMeleeTask());
        rates.atk_strong_rate = 0;
        Assert.Equal(TaskIndex.WantToCounter, ai.ChooseMeleeTask());

        // Within reach, a combo of the player is blocked, and a combo hit chains the next one.
        npc.transform.position = player.transform.position + new Vector3(60, 0, 0);
        ai.ForceStopTask();
        ai.ResetAlertData();
        npc.ChangeState(npc.moveState);
        rates.counter_atk_rate = 100;
        ai.Alert(StateID.AtkComboStateID);
        ai.MoveStateThinking();
        Assert.Equal(npc.blockState, npc.currentState);
        ai.AtkComboThinking(0, true, false);
        Assert.Equal(npc.atkComboState[1], npc.currentState);

        // A wanted attack waits out the action delay, unless a hit stops the task first.
        npc.transform.position = player.transform.position + new Vector3(30, 0, 0);
        npc.ChangeState(npc.idleState);
        ai.currentTask = TaskIndex.WantToAtk;
        ai.IdleStateThinking();
        Assert.Equal(npc.idleState, npc.currentState);
        EngineLoop.Run(rates.action_delay + 0.1f);
        Assert.Equal(StateID.AtkComboStateID, npc.stateID);
        npc.ChangeState(npc.idleState);
        ai.currentTask = TaskIndex.WantToAtk;
        ai.IdleStateThinking();
        npc.OnGetHit(Hit(HitType.Normal, 1), Vector3.zero);
        Assert.Equal(TaskIndex.None, ai.currentTask);
        EngineLoop.Run(rates.action_delay + 0.1f);
        Assert.NotEqual(StateID.AtkComboStateID, npc.stateID);

        // A fired counter follows up with an attack within reach; full KI ends a charge.
        npc.transform.position = player.transform.position + new Vector3(30, 0, 0);
        ai.ForceStopTask();
        npc.ChangeState(npc.counterState);
        npc.counterState.ReloadState();
        EngineLoop.Run(0.7f);
        Assert.Equal(TaskIndex.WantToAtk, ai.currentTask);
        ai.ForceStopTask();
        npc.ChangeState(npc.chargeEnergyState);
        ai.ChargeEnergyStateThinking(true);
        Assert.Equal(npc.idleState, npc.currentState);

        // A dead player makes the opponent the winner, and the player's result a loss.
        SingletonMono<GameManager>.I.isWin = true;
        player.HP = 0;
        Assert.Equal(npc.winState, npc.currentState);
        Assert.False(SingletonMono<GameManager>.I.isWin);
        Assert.Empty(errors);
    }

    [Fact]
    public void HitsAreTakenBlockedOrCounteredAndLevelsCarryTheirHp()
    {
        StartMatch(GameMode.TRANING, 5, 0);
        npc.OnGetHit(Hit(HitType.Normal, 10), Vector3.zero);
        Assert.Equal(npc.hitNormalState, npc.currentState);
        npc.OnGetHit(Hit(HitType.Hard, 10), Vector3.zero);
        Assert.Equal(npc.hitHardState, npc.currentState);
        Assert.True(npc.canBeDashAtk);
        Assert.Equal(980, npc.HP);

        // A block takes no damage but a broken hit; a counter stance answers a counterable hit.
        npc.blockState.SetBlockTime(5f);
        npc.ChangeState(npc.blockState);
        npc.OnGetHit(Hit(HitType.Normal, 10), Vector3.zero);
        npc.OnGetHit(Hit(HitType.Hard, 10), Vector3.zero);
        Assert.Equal(npc.blockState, npc.currentState);
        Assert.Equal(980, npc.HP);
        npc.OnGetHit(Hit(HitType.Broken, 10), Vector3.zero);
        Assert.Equal(npc.hitNormalState, npc.currentState);
        Assert.Equal(970, npc.HP);
        npc.ChangeState(npc.counterState);
        npc.OnGetHit(Hit(HitType.Normal, 10, true), Vector3.zero);
        Assert.Equal(970, npc.HP);
        Assert.Equal(player.hitHardState, player.currentState);
        Assert.Equal(1200 - npc.GetHitData(HitDataIndexName.COUNTER).dame, player.HP);
        npc.OnGetHit(Hit(HitType.Normal, 10), Vector3.zero);
        Assert.Equal(960, npc.HP);

        // The player blocks and counters the same way.
        int playerHp = player.HP;
        player.ChangeState(player.blockState);
        player.OnGetHit(Hit(HitType.Hard, 10), Vector3.zero);
        Assert.Equal(playerHp, player.HP);
        player.ChangeState(player.counterState);
        player.OnGetHit(Hit(HitType.Hard, 10, true), Vector3.zero);
        Assert.Equal(playerHp, player.HP);
        Assert.Equal(npc.hitHardState, npc.currentState);
        Assert.Equal(960 - player.GetHitData(HitDataIndexName.COUNTER).dame, npc.HP);

        // BoostPower scales the opponent's damage by 1.3, rounded: 15 becomes 20.
        npc.HP = 900;
        SingletonMono<GameManager>.I.BoostPower = true;
        npc.OnGetHit(Hit(HitType.Normal, 15), Vector3.zero);
        Assert.Equal(880, npc.HP);
        // Hell difficulty raises the player's damage by 1.2, then a tutorial match halves it.
        SingletonMono<DataManager>.I.saveData.gameDifficult = GameDifficult.EXPERT;
        SingletonMono<GameManager>.I.IsTutorialMatch = true;
        player.ChangeState(player.idleState);
        player.OnGetHit(Hit(HitType.Normal, 25), Vector3.zero);
        Assert.Equal(playerHp - 15, player.HP);

        // A new power level adds the gap between the two max HPs; past the last level nothing changes.
        npc.HP = 700;
        npc.PowerUpLevel();
        Assert.Equal(1100, npc.HP);
        Assert.True(npc.isMaxPowerLevel);
        npc.PowerUpLevel();
        Assert.Equal(1100, npc.HP);
        player.HP = 900;
        player.PowerUpLevel();
        Assert.Equal(900 + 1680 - 1200, player.HP);

        // Training refills HP once it falls to a fifth of the maximum.
        npc.HP = 300;
        Assert.Equal(300, npc.HP);
        npc.HP = 280;
        Assert.Equal(1400, npc.HP);
        player.HP = 0;
        Assert.False(player.isDead);
        Assert.Empty(errors);
    }

    [Fact]
    public void EveryLevelOfTheFighterTableHasWhatTheFightPlays()
    {
        LoadConfig();
        SkeletonDataAsset skeleton = Resources.Load<SkeletonDataAsset>("Spine/Default");
        bool Hits(string name) => skeleton.animations.Exists(a => a.name == name && a.events.Exists(e => e.name == "Hit"));
        HitDataIndexName[] looked = { HitDataIndexName.ATK_COMBO_1, HitDataIndexName.ATK_COMBO_2, HitDataIndexName.ATK_COMBO_3,
            HitDataIndexName.ATK_COMBO_4, HitDataIndexName.DASH_ATK, HitDataIndexName.COUNTER, HitDataIndexName.COUNTER_ATK,
            HitDataIndexName.NORMAL_MOVE, HitDataIndexName.SUPER_ATK_PUSH, HitDataIndexName.SUPER_ATK_1, HitDataIndexName.ULTIMATE_MOVE_0 };
        foreach (string level in ConfigDataManager.configFighter.records.SelectMany(r => r.GetLevelData()))
        {
            CharacterInfo info = Resources.Load<CharacterInfo>("CharacterInfo/" + level);
            Assert.Equal(4, info.comboAttackList.Distinct().Count(Hits));
            Assert.All(looked, index => Assert.Contains(info.hitDataList, h => h.index == index));
            string ultimate = info.ultimateCustom == "S1" ? info.ultimateMoveS1Data.animationName
                : info.ultimateCustom == "S2" ? info.ultimateMoveS2Data.animationName
                : info.ultimateCustom == "S3" ? info.ultimateMoveS3Data.animationName : info.ultimateMoveData.animationName;
            Assert.True(skeleton.animations.Exists(a => a.name == ultimate) && !Hits(ultimate), level);
        }
    }
}
