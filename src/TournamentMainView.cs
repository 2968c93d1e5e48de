/*
 * Draws the tournament bracket and the champion reward each time the view is about to be shown,
 * and wires the fight and surrender buttons to the tournament state. PreWalkIn reads the fighter
 * list for each round (0 to 4) from TournamentManager and fills the matching slot arrays. Any
 * fighter missing from the next round's list is marked as lost. The reward label depends on
 * difficulty and on whether the reward fighter is still locked, and a matching rule, checked
 * against TournamentManager's CurrentDifficult, decides what the claim button pays out. WalkedIn
 * ends the loading view.
 */
using UnityEngine;
using UnityEngine.UI;
public class TournamentMainView : View
{
    /// <summary>
    /// Character name checked for unlock and granted as the champion prize on EXPERT; being static,
    /// it is shared by every instance.
    /// </summary>
    public static string sFighterRewardName = "Boss2";
    public TournamentFighterUI[] FightersRound0;
    public TournamentFighterUI[] FightersRound1;
    public TournamentFighterUI[] FightersRound2;
    public TournamentFighterUI[] FightersRound3;
    public TournamentFighterUI FighterFinal;
    public Button FightButton;
    public Button SurrenderButton;

    public GameObject FighterReward;
    public GameObject DiamondReward;
    public GameObject CoinReward;

    public override void WalkedIn()
    {
        SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView(null);
    }

    public override bool PreWalkIn()
    {
        // The fighter reward shows only on EXPERT difficulty while that fighter is still locked;
        // once unlocked, EXPERT falls back to the diamond reward.
        if (!SingletonMono<DataManager>.I.IsUnlockCharacter(sFighterRewardName) && SingletonMono<GameManager>.I.gameDifficult == GameDifficult.EXPERT)
        {
            FighterReward.SetActive(true);
            DiamondReward.SetActive(false);
            CoinReward.SetActive(false);
        }
        else
        {
            FighterReward.SetActive(false);
            // Difficulties above MEDIUM pay diamonds and MEDIUM or below pays coins, so exactly
            // one of these two labels is active.
            DiamondReward.SetActive(SingletonMono<GameManager>.I.gameDifficult > GameDifficult.MEDIUM);
            CoinReward.SetActive(SingletonMono<GameManager>.I.gameDifficult <= GameDifficult.MEDIUM);
            // Both labels are filled with the amount from GetDiamondReward for the current
            // difficulty; only the active one is seen.
            DiamondReward.GetComponent<Text>().text = string.Format("Champion Reward:     x{0}", Singleton<TournamentManager>.I.GetDiamondReward(SingletonMono<GameManager>.I.gameDifficult));
            CoinReward.GetComponent<Text>().text = string.Format("Champion Reward:     x{0}", Singleton<TournamentManager>.I.GetDiamondReward(SingletonMono<GameManager>.I.gameDifficult));
        }
        // Read once here; the click handlers below close over this value and canFight, so they act
        // on the tournament state as it was when the view was shown.
        var isPlayerAlive = Singleton<TournamentManager>.I.IsPlayerAlive();
        // A null list means that round has not been reached yet, while round 0 is indexed with no
        // null check, so it must always be present; index 4 feeds the single final slot.
        var fighterRound0 = Singleton<TournamentManager>.I.GetFighterListAtRound(0);
        var fighterRound1 = Singleton<TournamentManager>.I.GetFighterListAtRound(1);
        var fighterRound2 = Singleton<TournamentManager>.I.GetFighterListAtRound(2);
        var fighterRound3 = Singleton<TournamentManager>.I.GetFighterListAtRound(3);
        var fighterFinal = Singleton<TournamentManager>.I.GetFighterListAtRound(4);

        // Slots are filled in reverse, so list entry i goes to slot Length-1-i; with 4 slots,
        // entry 0 lands in slot 3. The loop runs over the slot count, so each list needs at least
        // as many entries as its slot array.
        for (int i = 0; i < FightersRound0.Length; i++)
        {
            FightersRound0[FightersRound0.Length - 1 - i].SetFighter(fighterRound0[i]);
            // A fighter lost this round when the next round's list exists but does not contain
            // them; while the next round is null, nobody is marked.
            if (fighterRound1 != null && !fighterRound1.Exists(x => x == fighterRound0[i]))
            {
                FightersRound0[FightersRound0.Length - 1 - i].SetLose();
            }
        }
        var round = Singleton<TournamentManager>.I.GetRound();
        for (int i = 0; i < FightersRound1.Length; i++)
        {
            // Unreached rounds pass string.Empty to every slot instead of skipping it.
            FightersRound1[FightersRound1.Length - 1 - i].SetFighter(fighterRound1 == null ? string.Empty : fighterRound1[i]);
            if (fighterRound1 != null && fighterRound2 != null && !fighterRound2.Exists(x => x == fighterRound1[i]))
            {
                FightersRound1[FightersRound1.Length - 1 - i].SetLose();
            }
        }
        for (int i = 0; i < FightersRound2.Length; i++)
        {
            FightersRound2[FightersRound2.Length - 1 - i].SetFighter(fighterRound2 == null ? string.Empty : fighterRound2[i]);
            if (fighterRound2 != null && fighterRound3 != null && !fighterRound3.Exists(x => x == fighterRound2[i]))
            {
                FightersRound2[FightersRound2.Length - 1 - i].SetLose();
            }
        }
        for (int i = 0; i < FightersRound3.Length; i++)
        {
            FightersRound3[FightersRound3.Length - 1 - i].SetFighter(fighterRound3 == null ? string.Empty : fighterRound3[i]);
            if (fighterRound3 != null && fighterFinal != null && !fighterFinal.Exists(x => x == fighterRound3[i]))
            {
                FightersRound3[FightersRound3.Length - 1 - i].SetLose();
            }
        }
        // The final slot gets null until round 4's list exists, then that list's first entry.
        if (fighterFinal == null)
        {
            FighterFinal.SetFighter(null);
        }
        else
        {
            FighterFinal.SetFighter(fighterFinal[0]);
        }

        // Round index 4 means the bracket is finished: a living player below it can fight, a
        // living player at it claims the reward, and an eliminated player can only quit.
        var canFight = isPlayerAlive && Singleton<TournamentManager>.I.GetRound() < 4;
        if (canFight)
        {
            FightButton.GetComponentInChildren<Text>().text = "FIGHT";
        }
        else if (isPlayerAlive)
        {
            FightButton.GetComponentInChildren<Text>().text = "CLAIM REWARD";
        }
        else
        {
            FightButton.GetComponentInChildren<Text>().text = "QUIT";
        }
        // PreWalkIn runs on every entry to the view, so old listeners are removed first; otherwise
        // each visit would add another handler and one click would run them all.
        FightButton.onClick.RemoveAllListeners();
        FightButton.onClick.AddListener(delegate
        {
            SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
            if (canFight)
            {
                // Sets the fighter index GameManager uses for the player, then starts play and
                // tells TournamentManager a new match began.
                SingletonMono<GameManager>.I.player = Singleton<TournamentManager>.I.GetPlayerFighterIndex();
                SingletonMono<GameManager>.I.OnPlay();
                Singleton<TournamentManager>.I.PlayerStartNewGame();
            }
            else if (isPlayerAlive)
            {
                var mParam = new MessageDialogParams();
                // The prize is granted and saved below, before the dialog opens; pressing OK then
                // ends the tournament with Surrender and returns to mode select behind the loading
                // view.
                mParam.OnButtonOK += delegate
                {
                    Singleton<TournamentManager>.I.Surrender();
                    SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(delegate
                    {
                        ViewManager.BackEmptyWithView(ViewIndex.SelectModeView, null, null);
                    });
                };
                // Picks the prize from TournamentManager's CurrentDifficult: the locked reward
                // fighter on EXPERT, diamonds above MEDIUM, otherwise coins through AddZeni.
                if (!SingletonMono<DataManager>.I.IsUnlockCharacter(sFighterRewardName) && Singleton<TournamentManager>.I.CurrentDifficult == GameDifficult.EXPERT)
                {
                    mParam.msg = "You have win Great Fighter SSJ4!!";
                    // Unlocks the reward fighter with currency ADS and amount 0, then saves so the
                    // unlock persists.
                    SingletonMono<DataManager>.I.UnlockNewCharacter(CurrencyType.ADS, 0, sFighterRewardName);
                    SingletonMono<DataManager>.I.SaveGameData();
                }
                else if (Singleton<TournamentManager>.I.CurrentDifficult > GameDifficult.MEDIUM)
                {
                    mParam.msg = string.Format("You have win {0} Diamond!!", Singleton<TournamentManager>.I.GetDiamondReward(Singleton<TournamentManager>.I.CurrentDifficult));
                    SingletonMono<DataManager>.I.AddDiamond(Singleton<TournamentManager>.I.GetDiamondReward(Singleton<TournamentManager>.I.CurrentDifficult));
                    SingletonMono<DataManager>.I.SaveGameData();
                }
                else
                {
                    mParam.msg = string.Format("You have win {0} Coin!!", Singleton<TournamentManager>.I.GetDiamondReward(Singleton<TournamentManager>.I.CurrentDifficult));
                    SingletonMono<DataManager>.I.AddZeni(Singleton<TournamentManager>.I.GetDiamondReward(Singleton<TournamentManager>.I.CurrentDifficult));
                    SingletonMono<DataManager>.I.SaveGameData();
                }
                DialogManager.Show(DialogIndex.MessageDialog, mParam);
            }
            else
            {
                // An eliminated player ends the tournament with Surrender and goes back to mode
                // select with no prize.
                Singleton<TournamentManager>.I.Surrender();
                SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(delegate
                {
                    ViewManager.BackEmptyWithView(ViewIndex.SelectModeView, null, null);
                });
            }
        });

        // Surrender is offered only while a fight is still possible; its handler leaves for mode
        // select without calling TournamentManager.Surrender.
        SurrenderButton.gameObject.SetActive(canFight);
        SurrenderButton.onClick.RemoveAllListeners();
        SurrenderButton.onClick.AddListener(delegate
        {
            SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
            SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(delegate
            {
                ViewManager.BackEmptyWithView(ViewIndex.SelectModeView, null, null);
            });
        });
        // Switches the 2D UI to the ARCADE layout before returning the base class result.
        SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.ARCADE);
        return base.PreWalkIn();
    }
}
