/*
 * Lets the player pick a game mode and difficulty, shows that pairing's name, rules and reward
 * from the game-mode config, and starts the chosen mode. Setup seeds the difficulty from save
 * data, and every change of mode or difficulty goes through SetupModeView, which redraws the
 * labels, the reward rows and the button highlight. Story and versus each remember their own
 * difficulty, so switching modes restores it. Tournament mode takes its difficulty from
 * TournamentManager while a tournament is running. OnGo copies the selection into GameManager
 * before switching views, and in tournament mode may first ask to surrender a tournament running
 * at another difficulty.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectModeView : View
{
    public Text LBL_ZENI;
    public Text LBL_MODE_NAME;
    public Text LBL_REWARD;
    public Text LBL_DIFFICULT;
    public Text LBL_RULE;
    public Button[] BTN_MODES;
    public Text LBL_REWARD_DIAMOND;
    public GameObject FIGHTER_REWARD;
    /// <summary>
    /// The field keeps its value across Setup calls; it starts as VERSUS, so the tournament branch
    /// in Setup applies only when the field already holds TOURNAMENT.
    /// </summary>
    private GameMode curMode = GameMode.VERSUS;
    GameDifficult curDifficult;
    /// <summary>
    /// The last difficulty shown for story mode, which OnSelectMode restores when story is picked
    /// again.
    /// </summary>
    GameDifficult defaultDifficult;
    /// <summary>
    /// The last difficulty shown for versus mode, which OnSelectMode restores when versus is picked
    /// again.
    /// </summary>
    GameDifficult defaultVersusDifficult;
    /// <summary>
    /// Tint for the selected mode button: red 241/255, green 1, blue 0.
    /// </summary>
    static Color COLOR_SELECT = new Color(241f / 255f, 1f, 0f);

    public override void Setup(ViewParams viewParams)
    {
        LBL_ZENI.text = DataManager.I.zeni.ToString();
        // The saved difficulty seeds the current value and both remembered per-mode values.
        curDifficult = DataManager.I.saveData.gameDifficult;
        defaultVersusDifficult = curDifficult;
        defaultDifficult = curDifficult;
        if (curMode == GameMode.TOURNAMENT && Singleton<TournamentManager>.I.IsOnTournament())
        {
            curDifficult = Singleton<TournamentManager>.I.CurrentDifficult;
        }
        SetupModeView();
    }
    public override void Refresh()
    {
        // Re-runs the selection with index 5 through OnSelectMode, so the tournament difficulty
        // and reward rows are read again; this also plays the choose sound.
        if (curMode == GameMode.TOURNAMENT)
        {
            OnSelectMode(5);
        }
    }
    public void OnBack()
    {
        AudioManager.I.PlaySound(MenuSoundIndex.BACK);
        // Navigation waits for the loading overlay, and its callback returns to the menu.
        GlobalGUI.I.loadUIView.StartoadView(delegate
        {
            ViewManager.BackEmptyWithView(ViewIndex.MenuView);
        });
    }
    public override void WalkedIn()
    {
        AudioManager.I.PlayMusic(MusicIndex.MAIN);
        // Closes the loading overlay once this view is in place.
        GlobalGUI.I.loadUIView.EndLoadView();
    }
    public void OnSelectMode(int mode)
    {
        AudioManager.I.PlaySound(MenuSoundIndex.CHOOSE);
        // The button's int is cast straight to GameMode. It must be a valid value, because
        // SetupModeView also uses it to index BTN_MODES.
        curMode = (GameMode)mode;
        // A running tournament fixes the difficulty, and story and versus restore their own
        // remembered value. Any other mode, or a tournament that is not running, keeps whatever
        // curDifficult already holds.
        if (curMode == GameMode.TOURNAMENT && Singleton<TournamentManager>.I.IsOnTournament())
        {
            curDifficult = Singleton<TournamentManager>.I.CurrentDifficult;
        }
        else if (curMode == GameMode.STORY)
        {
            curDifficult = defaultDifficult;
        }
        else if (curMode == GameMode.VERSUS)
        {
           curDifficult = defaultVersusDifficult;
        }
        SetupModeView();
    }
    private void SetupModeView()
    {
        int typeIndex = (int)curMode;
        int difficultIndex = (int)curDifficult;
        // The config table holds six records per difficulty, one per mode. For example, difficulty
        // value 2 with mode value 1 reads record 2 * 6 + 1 = 13.
        int index = difficultIndex * 6 + typeIndex;


        ConfigGameModeRecord record = ConfigDataManager.configGameMode.GetRecord(index);

        LBL_MODE_NAME.text= string.Format("{0} MODE", record.name);
        LBL_RULE.text = record.rule;

        LBL_DIFFICULT.text= string.Format("DIFFICULTY: {0}", curDifficult.ToString());
        // The difficulty row is hidden for training, and the plain reward row is hidden for
        // tournament and training; the tournament branch below can show the reward row again.
        LBL_DIFFICULT.transform.parent.gameObject.SetActive(curMode != GameMode.TRANING);
        LBL_REWARD.transform.parent.gameObject.SetActive(curMode != GameMode.TOURNAMENT && curMode != GameMode.TRANING);
        // Survival shows no fixed reward amount.
        if (curMode == GameMode.SURVIVAL)
        {
            LBL_REWARD.text = "x???";
        }
        else {
            LBL_REWARD.text = string.Format("x {0}", record.reward);
        }

        bool isFightUnlock = DataManager.I.IsUnlockCharacter(TournamentMainView.sFighterRewardName);
        // Both special reward rows start hidden, and only the tournament branches below switch
        // them on.
        LBL_REWARD_DIAMOND.transform.parent.gameObject.SetActive(false);
        FIGHTER_REWARD.SetActive(false);
        // The fighter reward replaces the numeric rewards only on an EXPERT tournament while
        // sTournamentMainView.sFighterRewardName's fighter is still locked.
        if (curMode == GameMode.TOURNAMENT && !isFightUnlock && curDifficult == GameDifficult.EXPERT)
        {
            LBL_REWARD_DIAMOND.transform.parent.gameObject.SetActive(false);
            FIGHTER_REWARD.SetActive(true);
        }
        else if (curMode == GameMode.TOURNAMENT)
        {
            // Difficulty values above 1 show the reward in the diamond row, and values 0 and 1
            // show it in the plain reward row. Both labels get the same GetDiamondReward amount,
            // so whichever row is visible is correct.
            LBL_REWARD_DIAMOND.transform.parent.gameObject.SetActive((int)curDifficult > 1);
            LBL_REWARD.transform.parent.gameObject.SetActive((int)curDifficult <= 1);
            FIGHTER_REWARD.SetActive(false);

            LBL_REWARD_DIAMOND.text= string.Format("x {0}", Singleton<TournamentManager>.I.GetDiamondReward(curDifficult));
            LBL_REWARD.text= string.Format("x {0}", Singleton<TournamentManager>.I.GetDiamondReward(curDifficult));
        }
       
        // The value is remembered after drawing, so a difficulty change in story or versus comes
        // back the next time that mode is selected.
        if (curMode== GameMode.STORY)
        {
            defaultDifficult = curDifficult;
        }
        else if (curMode == GameMode.VERSUS)
        {
            defaultVersusDifficult= curDifficult;
        }

        // Every button turns white, then the one at the mode's index is tinted, so BTN_MODES must
        // be ordered by GameMode value.
        for (int i = 0; i < BTN_MODES.Length; i++)
        {
            BTN_MODES[i].image.color = Color.white;
        }
        BTN_MODES[(int)curMode].image.color = COLOR_SELECT;
    }

    /// <summary>
    /// Cycles EASY, MEDIUM, HARD, EXPERT and back to EASY; any other value also goes to EASY. Each
    /// press is saved at once.
    /// </summary>
    public void OnDifficultChange()
    {
        AudioManager.I.PlaySound(MenuSoundIndex.CHOOSE);
        if (curDifficult == GameDifficult.EASY)
        {
            curDifficult = GameDifficult.MEDIUM;
        }
        else if (curDifficult == GameDifficult.MEDIUM)
        {
            curDifficult = GameDifficult.HARD;
        }
        else if (curDifficult == GameDifficult.HARD)
        {
            curDifficult = GameDifficult.EXPERT;
        }
        else {
            curDifficult = GameDifficult.EASY;
        }
        // The saved value is what Setup reads next time to seed every mode's difficulty.
        DataManager.I.saveData.gameDifficult = curDifficult;
        DataManager.I.SaveGameData();
        SetupModeView();
    }

    

    public void OnGo()
    {
        AudioManager.I.PlaySound(MenuSoundIndex.CLICK);
        // GameManager receives the selection before any view switch, so the next view reads the
        // chosen mode and difficulty.
        GameManager.I.gameMode = curMode;
        GameManager.I.gameDifficult = curDifficult;
        if (curMode == GameMode.STORY || curMode == GameMode.SURVIVAL)
        {
            GlobalGUI.I.loadUIView.StartoadView(delegate
            {
                ViewManager.SwitchView(ViewIndex.ArcadeView);
            });
        }
        else if (curMode == GameMode.TOURNAMENT)
        {
            // If a tournament is running at a different difficulty from the one selected, the
            // player is asked before it starts over.
            if (Singleton<TournamentManager>.I.IsOnTournament() && GameManager.I.gameDifficult != Singleton<TournamentManager>.I.CurrentDifficult)
            {
                MessageWithOptionDialogParams messageWithOptionDialogParams = new MessageWithOptionDialogParams();
                messageWithOptionDialogParams.option = "Yes";
                messageWithOptionDialogParams.defaultOption = "No";
                messageWithOptionDialogParams.isWatchAds = false;
                // Declining redraws this view and leaves the running tournament as it was.
                messageWithOptionDialogParams.OnBackButton = delegate
                {
                    ViewManager.RefreshView();
                };
                // Accepting surrenders the running tournament inside the loading callback and
                // starts a new one at fighter selection.
                messageWithOptionDialogParams.OnOptionButton = delegate
                {
                    GlobalGUI.I.loadUIView.StartoadView(delegate
                    {
                        Singleton<TournamentManager>.I.Surrender();
                        ViewManager.SwitchView(ViewIndex.TournamentChooseFighterView);
                    });
                };
                messageWithOptionDialogParams.msg = "You have change Tournament difficult!!. Do you want to reset Tournament!!";
                DialogManager.Show(DialogIndex.MessageWithOptionDialog, messageWithOptionDialogParams);
            }
            else {
                GlobalGUI.I.loadUIView.StartoadView(delegate
                {
                    // Whether a tournament is running is checked when the loading callback runs: a
                    // running one is resumed, otherwise fighter selection starts a new one.
                    if (Singleton<TournamentManager>.I.IsOnTournament())
                    {
                        ViewManager.SwitchView(ViewIndex.TournamentMainView);
                    }
                    else {
                        ViewManager.SwitchView(ViewIndex.TournamentChooseFighterView);
                    }
                });
            }

           
        }
        else {
            // Every other mode, such as versus or training, goes to the versus view.
            GlobalGUI.I.loadUIView.StartoadView(delegate
            {
                ViewManager.SwitchView(ViewIndex.VersusView);
            });
        }
    }
    

    public override bool PreWalkIn()
    {
		// The arcade 2D UI is shown before the base walk-in logic decides the result.
		SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.ARCADE);
        return base.PreWalkIn();
    }
    public override void WalkedOut()
    {
        AudioManager.I.StopMusic();
    }
}
