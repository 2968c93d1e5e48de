/*
 * Runs a 16-fighter single-elimination bracket for the player and keeps its state in a
 * SaveGameData object that the save system reads through GetData and fills through SetData.
 * JoinTournament draws 15 random opponents from the fighter config and puts the player in the last
 * slot, so the player's match is the final pair of each round. Match outcomes are appended to
 * ResultList in bracket order, and GetFighterListAtRound rebuilds any round's field by replaying
 * them. PlayerEndGame records the player's match and simulated matches for the other pairs, then
 * moves Round on.
 */
using System;
using System.Collections.Generic;
using RalraLia;
using DG.Tweening;
using UnityEngine;

public class TournamentManager : Singleton<TournamentManager>, ISaveData
{
    private SaveGameData _saveData;
    /// <summary>
    /// Diamond rewards, one row per difficulty (by the enum's integer value): column 0 is paid
    /// before the first win on that difficulty and column 1 after it.
    /// </summary>
    private static int[,] REWARD_TABLE = new int[,]
    {
        { 25, 5 },
        { 50, 8 },
        { 50, 5 },
        { 100, 10 },
    };
    /// <summary>
    /// Opponent difficulty. The row is the player's chosen difficulty and the column is the round,
    /// clamped to 3.
    /// </summary>
    private static GameDifficult[,] enemyLevelTable = new GameDifficult[,]
    {
        {GameDifficult.EASY, GameDifficult.EASY, GameDifficult.MEDIUM, GameDifficult.MEDIUM},
        {GameDifficult.MEDIUM, GameDifficult.MEDIUM, GameDifficult.HARD, GameDifficult.HARD},
        {GameDifficult.HARD, GameDifficult.HARD, GameDifficult.EXPERT, GameDifficult.EXPERT},
        {GameDifficult.EXPERT, GameDifficult.EXPERT, GameDifficult.EXPERT, GameDifficult.EXPERT}
    };

    /// <summary>
    /// Names that lose every simulated match against a fighter not on this list.
    /// </summary>
    private static string[] invalidBot = new string[]
    {
        "Ultra Instinct Goku",
        "Ultra Instinct Vegeta",
        "FU",
        "Oozaru Cumber",
        "Boss1",
        "Boss2",
        "Boss3",
        "Boss4",
        "Boss5",
        "Boss7",
        "Boss8",
        "Boss9",
        "Boss15",
        "NEW SAIYAN",
        "ULTRA JIREN",
        "GOKU BLUE",
        "GOD BLACK GOKU",
    };

    private static int FIGHTER_NUMBER = 16;

    public GameDifficult CurrentDifficult => _saveData.CurrentDifficult;

    [Serializable]
    public class SaveGameData
    {
        public string[] FighterListIndex;
        public List<int> ResultList;/* result of round0-final - 0: user win - 1: user lose*/
        public int Round;/* current Round user is playing - 0: round1 - 1: round2 - ... - 4:no playing*/
        public List<bool> IsFirstWinMode;
        public GameDifficult CurrentDifficult;
    }

    public object GetData()
    {
        return _saveData;
    }

    /// <summary>
    /// Empty input starts a fresh save.
    /// </summary>
    public void SetData(string data)
    {
        if (string.IsNullOrEmpty(data))
            _saveData = new SaveGameData();
        else
            _saveData = JsonUtility.FromJson<SaveGameData>(data);

        if (_saveData.IsFirstWinMode == null)
        {
            _saveData.IsFirstWinMode = new List<bool>();
        }

        // Pads the first-win flags to at least four entries so that GetDiamondReward and
        // PlayerEndGame can index them by difficulty.
        while (_saveData.IsFirstWinMode.Count <= 3)
        {
            _saveData.IsFirstWinMode.Add(false);
        }
    }

    public void RegisterSaveData()
    {
        SaveGameManager.I.RegisterMandatoryData("tournament", this);
    }

    public int GetDiamondReward(GameDifficult difficult)
    {
        var isFirstWin = _saveData.IsFirstWinMode[(int)difficult];
        // Example: difficulty index 3 pays 100 before the first tournament win on that difficulty
        // and 10 after it.
        return REWARD_TABLE[(int)difficult, isFirstWin ? 1 : 0];
    }

    public GameDifficult GetAILevel()
    {
        // The row comes from GameManager's current difficulty, not from the saved
        // CurrentDifficult. Example: row 1 at round 2 gives HARD.
        return enemyLevelTable[(int)SingletonMono<GameManager>.I.gameDifficult, _saveData.Round > 3 ? 3 : _saveData.Round];
    }

    public void Init()
    {
        if (!IsValidData()) return;
    }

    //player joined the tournament or not!
    public bool IsOnTournament()
    {
        // Surrender clears the list, which ends the tournament.
        return _saveData.FighterListIndex != null && _saveData.FighterListIndex.Length == FIGHTER_NUMBER;
    }

    public int GetEnemyIndex()
    {
        var currentFighter = GetFighterListAtRound(_saveData.Round);
        // The player always stays last in the list, so the entry before them is the opponent in
        // the final pair. The result is -1 if no config record has that name.
        var enemyName = currentFighter[currentFighter.Count - 2];
        return ConfigDataManager.configFighter.records.FindIndex(x => x.name == enemyName);
    }

    public int GetPlayerFighterIndex()
    {
        return ConfigDataManager.configFighter.records.FindIndex(x => x.name == GetPlayerFighterName());
    }

    //player joined to play tournament
    public void JoinTournament(string characterName)
    {
        _saveData.FighterListIndex = new string[FIGHTER_NUMBER];
        var fighterList = new List<string>();

        for (var i = 0; i < ConfigDataManager.configFighter.records.Count; i++)
        {
            fighterList.Add(ConfigDataManager.configFighter.records[i].name);
        }

        // Removes only the first match, so the player cannot be drawn as an opponent.
        fighterList.Remove(characterName);
        for (var i = 0; i < FIGHTER_NUMBER - 1; i++)
        {
            // The int overload excludes its upper bound, and each name is removed once drawn, so
            // the 15 opponents are distinct. The config needs at least 15 other names.
            var index = UnityEngine.Random.Range(0, fighterList.Count);
            _saveData.FighterListIndex[i] = fighterList[index];
            fighterList.RemoveAt(index);
        }

        _saveData.FighterListIndex[FIGHTER_NUMBER - 1] = characterName;
        _saveData.Round = 0;
        _saveData.ResultList = new List<int>();
        _saveData.CurrentDifficult = SingletonMono<GameManager>.I.gameDifficult;
        SaveGameManager.I.Save(true, true);
    }

    public string GetPlayerFighterName()
    {
        return _saveData.FighterListIndex[FIGHTER_NUMBER - 1];
    }

    public bool IsPlayerAlive()
    {
        var currentFighter = GetFighterListAtRound(_saveData.Round);
        return currentFighter.Exists(x => x == GetPlayerFighterName());
    }

    //!!!this function will notify if the player surrender on the tournament or not!!!
    public void Surrender()
    {
        SingletonMono<TrackingManager>.I.TrackEvent("TOURNAMENT_LOSE", "Round", _saveData.Round.ToString());
        // IsOnTournament and IsValidData both return false after this.
        _saveData.FighterListIndex = null;
        SaveGameManager.I.Save(true, true);
    }

    public void PlayerStartNewGame()
    {
        if (_saveData.Round >= 4 || !IsValidData())
        {
            return;
        }
    }

    //!!!This function used for get the list of fighter related to round
    public List<string> GetFighterListAtRound(int round)
    {
        if (!IsValidData()) return null;
        // A round that has not been played yet cannot be rebuilt.
        if (round > _saveData.Round) return null;

        var currentFighter = new List<string>(_saveData.FighterListIndex);
        var resultListIndex = 0;
        var currentRoundFighterCount = FIGHTER_NUMBER / 2;
        List<string> newFighter;
        for (var i = 0; i < round; i++)
        {
            newFighter = new List<string>();
            for (int j = 0; j < currentRoundFighterCount; j++)
            {
                // Result 0 advances the second fighter of pair j, and 1 advances the first. The
                // player sits in the second slot, so 0 means a player win.
                if (_saveData.ResultList[resultListIndex] == 0)
                {
                    newFighter.Add(currentFighter[2 * j + 1]);
                }
                else
                {
                    newFighter.Add(currentFighter[2 * j]);
                }

                resultListIndex++;
            }

            // Winners keep their bracket order, so the player stays last. Example: round 2 reads
            // results 8 to 11, after the 8 results of round 1.
            currentFighter = newFighter;
            currentRoundFighterCount = currentRoundFighterCount / 2;
        }

        return currentFighter;
    }

    public void PlayerEndGame(bool isWin)
    {
        if (!isWin)
        {
            SingletonMono<TrackingManager>.I.TrackEvent("TOURNAMENT_LOSE", "Round", _saveData.Round.ToString());
            for (var i = 0; i < 4 - _saveData.Round; i++)
            {
                var numOfLoseEvent = (FIGHTER_NUMBER / 2) / (int)Mathf.Pow(2, _saveData.Round);
                for (int j = 0; j < numOfLoseEvent; j++)
                {
                    _saveData.ResultList.Add(1);
                }
            }

            _saveData.Round = 4;
        }
        else
        {
            if (_saveData.Round >= 4)
            {
                SingletonMono<TrackingManager>.I.TrackEvent("TOURNAMENT_WIN", "Difficult", _saveData.CurrentDifficult.ToString());
                _saveData.IsFirstWinMode[(int)SingletonMono<GameManager>.I.gameDifficult] = true;
            }


            // The field is built before Round is incremented, so it is the field of the round just
            // played.
            var currentFighter = GetFighterListAtRound(_saveData.Round);

            // Simulates every pair except the last one, which is the player's. The final round has
            // 2 fighters, so it simulates none.
            for (var i = 0; i < currentFighter.Count / 2 - 1; i++)
            {
                bool isPlayer1Invalid = Array.Exists(invalidBot, x => x == currentFighter[i * 2]);
                bool isPlayer2Invalid = Array.Exists(invalidBot, x => x == currentFighter[i * 2 + 1]);

                if (isPlayer1Invalid && !isPlayer2Invalid)
                {
                    _saveData.ResultList.Add(1);
                }
                else if (!isPlayer1Invalid && isPlayer2Invalid)
                {
                    _saveData.ResultList.Add(0);
                }
                else
                {
                    // A coin flip when both fighters or neither are on the list.
                    _saveData.ResultList.Add(UnityEngine.Random.Range(0, 2));
                }
            }

            // The round is advanced before the player's own result is added below. Those results
            // sit at the end of this round's block, which matches the order GetFighterListAtRound
            // reads.
            _saveData.Round++;
        }

        // Appended after the simulated results, because the player's pair is the last one in each
        // round.
        _saveData.ResultList.Add(isWin ? 0 : 1);
        SaveGameManager.I.Save(true, true);
    }

    bool IsValidData()
    {
        // Checks only that the lists exist and hold 16 names, not how many results have been
        // recorded.
        if (_saveData.ResultList == null || _saveData.FighterListIndex == null ||
            _saveData.FighterListIndex.Length != FIGHTER_NUMBER)
            return false;
        
        return true;
    }

    public int GetRound()
    {
        return _saveData.Round;
    }
}
