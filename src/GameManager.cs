using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using RalraLia;

/// <summary>
/// The order of these values matters: GetZenieReward uses the cast value (0 to 5) as the column of
/// its reward index, so reordering or inserting a mode shifts every reward lookup.
/// </summary>
public enum GameMode
{ 
    STORY,
    VERSUS,
    SURVIVAL,
    TRANING,
    DAILY,
    TOURNAMENT
}
/// <summary>
/// The cast value (0 to 3) is both the row of the reward index in GetZenieReward and the argument
/// to GetAiLevel, so the order of these values must match both tables.
/// </summary>
public enum GameDifficult
{
    EASY,
    MEDIUM,
    HARD,
    EXPERT,
}
public class GameManager : SingletonMono<GameManager>
{
    [HideInInspector]
    public int player = 0;

    [HideInInspector]
    public int npc = 0;

    [HideInInspector]
    public int map = 0;

    [HideInInspector]
    public int currentHP = 0;

    [HideInInspector]
    public bool isWin = false;

    [HideInInspector]
    public bool isPrefectWin = false;

    [HideInInspector]
    public int totalBonus = 0;

    [HideInInspector]
    public GameMode gameMode = GameMode.STORY;

    [HideInInspector]
    public GameDifficult gameDifficult = GameDifficult.EASY;

    /// <summary>
    /// ChangeView opens this view whenever MainScene loads; the Clear, Reset and NextEnemy methods
    /// set it beforehand so the menu reopens at the right screen.
    /// </summary>
    [HideInInspector]
    public ViewIndex defaultViewIndex;

    [HideInInspector]
    public bool BoostPower = false;
    public bool BoostHp = false;
    public bool BoostKi = false;

    public bool HavePlayGame = false;

    public bool IsTutorialMatch = false;

    private int enemyLevel;

    //danh sach
    private List<int> teamCharacterPick;

    void Awake()
    {
        teamCharacterPick = new List<int>();
        // The handler stays subscribed for the object's lifetime, so every later load of MainScene
        // goes through ChangeView.
        SceneManager.sceneLoaded += ChangeView;
    }

    void ChangeView(Scene scene, LoadSceneMode _mode)
    {
        if (scene.buildIndex == SceneIndex.MainScene)
        {
            ViewManager.SwitchView(defaultViewIndex, delegate ()
            {
                SingletonMono<GlobalGUI>.I.loadMainMenu.HideBackground();
            });
        }
    }

    public void Init(System.Action _callback)
    {
        defaultViewIndex = ViewIndex.MenuView;

        if (_callback != null)
        {
            _callback();
        }

        // Each manager registers before the single Load call below, and the Init calls come after
        // it, so registration must stay ahead of loading.
        Singleton<GameDataManager>.I.RegisterSaveData();
        SingletonMono<GiftCodeManager>.I.RegisterSaveData();
        Singleton<NoelGiftManager>.I.RegisterSaveData();
        Singleton<DailyRewardManager>.I.RegisterSaveData();
        Singleton<TournamentManager>.I.RegisterSaveData();

        Singleton<SaveGameManager>.I.Load(true, true);

        Singleton<NoelGiftManager>.I.Init();
        SingletonMono<AdsManager>.I.Init();
        Singleton<TournamentManager>.I.Init();
    }

    /// <summary>
    /// A player value of -1 or the last record index is treated as a request for a random pick
    /// among unlocked fighters; after the pick, a still-locked fighter consumes a trial.
    /// </summary>
    public void OnPlay()
    {
        //set up random player
        if (player == -1 || player == ConfigDataManager.configFighter.records.Count - 1)
        {
            var ValidX = GetUnlockedFighter();

            player = ValidX[Random.Range(0, ValidX.Count)];
        }

        if (!SingletonMono<DataManager>.I.IsUnlockCharacter(ConfigDataManager.configFighter.records[player].name))
        {
            Singleton<GameDataManager>.I.UseTrial(ConfigDataManager.configFighter.records[player].name);
        }
        //end set up player

        if (gameMode == GameMode.VERSUS || gameMode == GameMode.TRANING)
        {

            // In VERSUS and TRANING a chosen npc is kept as set; only the same random sentinels
            // trigger a draw.
            if (npc == -1 || npc == ConfigDataManager.configFighter.records.Count - 1)
            {
                var ValidX = GetUnlockedFighter();
                // The chosen player is removed so the random opponent is no mirror match, unless
                // the player is the only unlocked fighter.
                if (ValidX.Count > 1) ValidX.Remove(player);

                npc = ValidX[Random.Range(0, ValidX.Count)];
            }
        }

        if (gameMode == GameMode.STORY)
        {
            RandomEnemy();
        }
        else if (gameMode == GameMode.VERSUS)
        {
            RandomEnemyLevel();
        }

        else if (gameMode == GameMode.SURVIVAL)
        {
            RandomEnemy();
        }
        else if (gameMode == GameMode.TRANING)
        {

        }
        else if (gameMode == GameMode.TOURNAMENT)
        {
            RandomTournamentBot();
        }

        ViewManager.SwitchView(ViewIndex.PrepareFightView);
    }

    /// <summary>
    /// Returns record indices, not names, in record order; the same index space is used by player
    /// and npc.
    /// </summary>
    public List<int> GetUnlockedFighter()
    {
        List<int> fighters = new List<int>();
        for (int i = 0; i < ConfigDataManager.configFighter.records.Count; i++)
        {
            if (SingletonMono<DataManager>.I.IsUnlockCharacter(ConfigDataManager.configFighter.records[i].name))
            {
                fighters.Add(i);
            }
        }

        return fighters;
    }

    private void RandomEnemy()
    {
        // A candidate must not be a COMMING_SOON record, must not be the player, and must not have
        // been fought already this run.
        int totalNPCCount = ConfigDataManager.configFighter.records.Count;
        List<int> validList = new List<int>();
        for (int i = 0; i < totalNPCCount; i++)
        {
            if (ConfigDataManager.configFighter.records[i].price_type == CurrencyType.COMMING_SOON) continue;
            if (i == player) continue;

            if (teamCharacterPick.Contains(i)) continue;

            validList.Add(i);
        }

        // Random.Range with int bounds excludes the upper bound, so the result is already within 0
        // to Count - 1; the two clamps below only take effect at their limits.
        int rand = Random.Range(0, validList.Count);
        if (rand >= validList.Count)
        {
            rand = validList.Count - 1;
        }
        if (rand < 0)
        {
            rand = 0;
        }
        npc = validList[rand];
        RandomEnemyLevel();
    }

    public void ResetNewMatch()
    {
        currentHP = 0;

        //danh sach
        teamCharacterPick.Clear ();
        // Clearing the list first lets every fighter return to the candidate pool for the new run.
        RandomEnemy();

        RandomMap();

        defaultViewIndex = ViewIndex.PrepareFightView;
    }

    private void RandomEnemyLevel()
    {
        // The AI record's id, not its position in the list, is what GetEnemyAILevel and
        // GetEnemyAiId later report.
        List<ConfigAIRecord> aiLevel = ConfigDataManager.configAI.GetAiLevel((int)gameDifficult);
        int rand = Random.Range(0, aiLevel.Count);
        enemyLevel = aiLevel[rand].id;
    }

    public bool CheckEndSurvivalMode()
    {
        //danh sach
        if (teamCharacterPick.Count == 4)
        {
            return true;
        }

        return false;
    }

    public void RandomMap()
    {
        map = Random.Range(0, ConfigDataManager.configBattleMap.records.Count);
    }

    public void PlayerWin()
    {
        // A perfect win: the player's HP bar is still full at the KO.
        isPrefectWin = SingletonMono<InGameGUI>.I.p1Hub.IMG_HP.fillAmount >= 1f;
    }

    public void PlayerLose()
    {
        isPrefectWin = false;
    }

    public void NextEnemy()
    {
        //danh sach
        teamCharacterPick.Add(npc);

        RandomEnemy();
        RandomMap();

        defaultViewIndex = ViewIndex.PrepareFightView;
    }

    /// <summary>
    /// Runs the same steps as OnPlay: random or trial player setup, opponent and AI level selection
    /// by mode, then the switch to PrepareFightView.
    /// </summary>
    public void BeginMatch()
    {
        //set up random player
        if (player == -1 || player == ConfigDataManager.configFighter.records.Count - 1)
        {
            var ValidX = GetUnlockedFighter();

            player = ValidX[Random.Range(0, ValidX.Count)];
        }

        if (!SingletonMono<DataManager>.I.IsUnlockCharacter(ConfigDataManager.configFighter.records[player].name))
        {
            Singleton<GameDataManager>.I.UseTrial(ConfigDataManager.configFighter.records[player].name);
        }
        //end set up player

        if (gameMode == GameMode.VERSUS || gameMode == GameMode.TRANING)
        {

            if (npc == -1 || npc == ConfigDataManager.configFighter.records.Count - 1)
            {
                var ValidX = GetUnlockedFighter();
                if (ValidX.Count > 1) ValidX.Remove(player);

                npc = ValidX[Random.Range(0, ValidX.Count)];
            }
        }


        if (gameMode == GameMode.STORY)
        {
            RandomEnemy();
        }
        else if (gameMode == GameMode.VERSUS)
        {
            RandomEnemyLevel();
        }

        else if (gameMode == GameMode.SURVIVAL)
        {
            RandomEnemy();
        }
        else if (gameMode == GameMode.TRANING)
        {

        }

        else if (gameMode == GameMode.TOURNAMENT)
        {
            RandomTournamentBot();
        }

        ViewManager.SwitchView(ViewIndex.PrepareFightView);
    }

    private void RandomTournamentBot()
    {
        // Tournament matches take the opponent and the AI level from TournamentManager, ignoring
        // gameDifficult.
        npc = Singleton<TournamentManager>.I.GetEnemyIndex();
        List<ConfigAIRecord> aiLevel = ConfigDataManager.configAI.GetAiLevel((int)Singleton<TournamentManager>.I.GetAILevel());
        int rand = Random.Range(0, aiLevel.Count);

        enemyLevel = aiLevel[rand].id;
    }

    public void ClearToMenu()
    {
        currentHP = 0;
        totalBonus = 0;

        //danh sach
        teamCharacterPick.Clear();

        defaultViewIndex = ViewIndex.SelectModeView;
    }

    /// <summary>
    /// Unlike ClearToMenu, this keeps totalBonus and the list of opponents fought.
    /// </summary>
    public void ClearToTournament()
    {
        currentHP = 0;

        defaultViewIndex = ViewIndex.TournamentMainView;
    }

    public void ClearToResultView()
    {
        currentHP = 0;

        defaultViewIndex = ViewIndex.ResultView;
    }

    /// <summary>
    /// Keeps totalBonus while clearing HP and the run's opponent list.
    /// </summary>
    public void ResetVernusMatch()
    {
        currentHP = 0;
        //danh sach
        teamCharacterPick.Clear();

        defaultViewIndex = ViewIndex.PrepareFightView;
    }

    public void ClearToSpecialView()
    {
        currentHP = 0;
        totalBonus = 0;
        //danh sach
        teamCharacterPick.Clear();

        defaultViewIndex = ViewIndex.CellPlusView;
    }

    public void ClearToMainMenu()
    {
        currentHP = 0;
        totalBonus = 0;
        //danh sach
        teamCharacterPick.Clear();

        defaultViewIndex = ViewIndex.MenuView;
    }

    public int GetEnemyAILevel()
    {
        return enemyLevel;
    }

    public int GetZenieReward()
    {
        int gm = (int)gameMode;
        int df = (int)gameDifficult;
        // The lookup index is difficulty * 6 + mode, as on the mode screen: each difficulty spans
        // six consecutive records. For example, MEDIUM (1) with SURVIVAL (2) gives record 8.
        int idx = df * 6 + gm;

        ConfigGameModeRecord configGameMode = ConfigDataManager.configGameMode.GetRecord(idx);

        // Modes other than SURVIVAL pay the record's reward once, whatever the result.
        if (gameMode != GameMode.SURVIVAL)
            return configGameMode.reward;

        int totalReward = 0;

        //danh sach
        int count = teamCharacterPick.Count;

        // Survival pays by opponents fought: 0 gives 0, 1 gives half (integer division, so 75 from
        // 150), 2 gives twice, and above that (2 × count − 2) times. For example, with reward 100,
        // count 3 gives 400 and count 4 gives 600.
        if (count > 2)
        {
            totalReward = ((2 * count - 2) * configGameMode.reward);
        }
        else if (count == 2)
        {
            totalReward = ((configGameMode.reward * 2));
        }
        else if (count == 1)
        {
            totalReward = ((configGameMode.reward / 2));
        }

        return totalReward;
    }

    /// <summary>
    /// Returns the same enemyLevel value as GetEnemyAILevel, which holds the chosen AI record's id.
    /// </summary>
    public int GetEnemyAiId()
    {
        return enemyLevel;
    }
}
