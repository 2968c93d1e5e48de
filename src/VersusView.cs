/*
 * Runs the two-step fighter selection for a versus match: player one picks first, then the
 * opponent, and the stage can be cycled. Items are built once from the fighter config, and the
 * last item in the list acts as a trial slot using the "Stickman" skin. isPlayerChoose decides
 * whether a pick goes to GameManager.player and P1Image or to GameManager.npc and P2Image. Click
 * handlers are rebuilt on every refresh, because what a locked fighter's button does depends on
 * the static CharacterItem.TRIAL_MODE, which is recomputed when the view is set up, on P1 done,
 * and on back.
 */
using System.Collections.Generic;
using System.Linq;

using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class VersusView : View
{
    public Text LBL_ZENIE;
    public Transform fighterListContent;
    public GameObject characterItem;

    private List<CharacterItem> fighterItemList;
    /// <summary>
    /// True while player one is picking and false while the opponent is picking.
    /// </summary>
    private bool isPlayerChoose = false;
    /// <summary>
    /// Index of the highlighted item; it is shared by both pick steps.
    /// </summary>
    private int curSelectedIndex = 0;
    private int mapIndex = 0;

    public SkeletonGraphic P1Image;
    public SkeletonGraphic P2Image;
    public Text stageName;
    public GameObject P1DoneBtn;
    public GameObject P1TrialBtn;
    public GameObject P2DoneBtn;

    public override bool PreWalkIn()
    {
        SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.ARCADE);
        return base.PreWalkIn();
    }

    private void ApplyCharacterOnBattle(int fighterIndex)
    {
        // Indices at or past Count-1 read record 0. With 10 items, index 9 loads record 0's skin,
        // and the check below then replaces it with "Stickman".
        ConfigFighterRecord fighterRecord = ConfigDataManager.configFighter.records[fighterIndex < fighterItemList.Count - 1 ? fighterIndex : 0];

        SkeletonGraphic character = null;
        if (isPlayerChoose)
        {
            SingletonMono<GameManager>.I.player = fighterIndex;
            character = P1Image;
            P1Image.Skeleton.SetSkin(fighterRecord.skin_name);
            P1Image.Skeleton.SetSlotsToSetupPose();
            SingletonMono<DataManager>.I.saveData.lastHeroChoose = fighterIndex;
        }
        else
        {
            SingletonMono<GameManager>.I.npc = fighterIndex;
            character = P2Image;
            P2Image.Skeleton.SetSkin(fighterRecord.skin_name);
            P2Image.Skeleton.SetSlotsToSetupPose();
        }

        if (fighterIndex == fighterItemList.Count - 1)
        {
            character.Skeleton.SetSkin("Stickman");
            character.Skeleton.SetSlotsToSetupPose();
        }

        // Unmarks the previous highlight before marking the new one, so only one item stays
        // marked.
        fighterItemList[curSelectedIndex].SetChoosed(false);
        fighterItemList[fighterIndex].SetChoosed(true);
        curSelectedIndex = fighterIndex;

    }
    public void OnP1ChooseDone()
    {
        // Refresh runs after trial mode is cleared, so locked fighters open the unlock dialog
        // instead of being pickable as the opponent.
        CharacterItem.TRIAL_MODE = false;
        Refresh();
        P1DoneBtn.SetActive(false);
        P1TrialBtn.SetActive(false);
        P2DoneBtn.SetActive(true);
        isPlayerChoose = false;

        // A real fighter chosen by player one is greyed and disabled for the opponent; the trial
        // slot is only unmarked.
        if (SingletonMono<GameManager>.I.player < (fighterItemList.Count - 1))
        {
            fighterItemList[SingletonMono<GameManager>.I.player].IMG_BG.material = SingletonMono<GlobalGUI>.I.GrayscaleMaterial;
            fighterItemList[SingletonMono<GameManager>.I.player].BTN_CHOOSE.interactable = false;
        }
        else
        {
            fighterItemList[SingletonMono<GameManager>.I.player].SetChoosed(false);
        }

        // The opponent defaults to a different fighter: index 0 if player one took 1, otherwise
        // index 1.
        ApplyCharacterOnBattle(SingletonMono<GameManager>.I.player == 1 ? 0 : 1);

        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
    }

    public void OnChangeStage()
    {
        // Cycles through the maps and wraps around: with 3 maps, index 2 goes to 0.
        mapIndex++;
        if (mapIndex >= ConfigDataManager.configBattleMap.records.Count)
        {
            mapIndex = 0;
        }

        SingletonMono<GameManager>.I.map = mapIndex;

        ConfigBattleMapRecord battleMapRecord = ConfigDataManager.configBattleMap.records[mapIndex];

        if (stageName != null)
        {
            stageName.text = battleMapRecord.name;
        }

        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
    }

    public void OnBack()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
        // Back from player one's step leaves the view; back from the opponent's step returns to
        // player one's step.
        if (isPlayerChoose)
        {
            CharacterItem.TRIAL_MODE = false;
            SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(() =>
            {
                ViewManager.SwitchView(ViewIndex.SelectModeView);
            });
        }
        else
        {
            fighterItemList[SingletonMono<GameManager>.I.player].IMG_BG.material = null;
            fighterItemList[SingletonMono<GameManager>.I.player].BTN_CHOOSE.interactable = true;
            P1DoneBtn.SetActive(true);
            P2DoneBtn.SetActive(false);
            isPlayerChoose = true;
            // Trial mode needs a game mode ordered at or below TOURNAMENT and trial availability
            // from GameDataManager.
            CharacterItem.TRIAL_MODE = SingletonMono<GameManager>.I.gameMode <= GameMode.TOURNAMENT && Singleton<GameDataManager>.I.IsTrialAvailable();
            Refresh();

            ApplyCharacterOnBattle(SingletonMono<GameManager>.I.player);
            // Invoking the handler lets the rebuilt listener choose between the Done and Trial
            // buttons based on whether the fighter is locked.
            fighterItemList[curSelectedIndex].BTN_CHOOSE.onClick.Invoke();

        }
    }
    public void OnP2ChooseDone()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        // Training skips the booster dialog and starts at once.
        if (SingletonMono<GameManager>.I.gameMode == GameMode.TRANING)
        {
            SingletonMono<GameManager>.I.OnPlay();
            return;
        }

        // The booster dialog variant depends on whether the booster pack has been bought.
        if (Singleton<GameDataManager>.I.IsBoughtIAPPack("com.dragon.booster"))
        {
            DialogManager.Show(DialogIndex.BoosterDialogAfterBuyIAP);
        }
        else
        {
            DialogManager.Show(DialogIndex.BoosterDialog);
        }

    }
    private void OnChooseTrialMode()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
        // The last index is the trial slot; ApplyCharacterOnBattle gives it the "Stickman" skin.
        ApplyCharacterOnBattle(fighterItemList.Count - 1);
        if (isPlayerChoose)
        {
            P1DoneBtn.gameObject.SetActive(true);
            P1TrialBtn.gameObject.SetActive(false);
        }
    }

    private void GenerateCharacterItems()
    {
        fighterItemList = new List<CharacterItem>();
        var charConfigs = ConfigDataManager.configFighter.records;
        // The loop runs Count+1 times, but the guard skips the final pass, so exactly one item is
        // created per record.
        var fighterCount = charConfigs.Count + 1;
        for (int i = 0; i < fighterCount; i++)
        {
            if (ConfigDataManager.configFighter.records.Count <= i)
            {
                continue;
            }
            var item = Instantiate(characterItem);
            item.transform.SetParent(fighterListContent);
            item.transform.localScale = Vector3.one;
            fighterItemList.Add(item.GetComponent<CharacterItem>());
            // COMMING_SOON fighters get a hidden item, so list positions stay record indices.
            item.SetActive(ConfigDataManager.configFighter.records[i].price_type != CurrencyType.COMMING_SOON);
        }
    }

    public override void Setup(ViewParams viewParams)
    {
        LBL_ZENIE.text = SingletonMono<DataManager>.I.zeni.ToString();
        CharacterItem.TRIAL_MODE = SingletonMono<GameManager>.I.gameMode <= GameMode.TOURNAMENT && Singleton<GameDataManager>.I.IsTrialAvailable();

        // Items are created only on the first setup; later setups only refresh them.
        if (fighterItemList == null)
        {
            GenerateCharacterItems();
        }

        RefreshFighterItems();
    }

    public override void Refresh()
    {
        RefreshFighterItems();
        base.Refresh();
    }

    private void RefreshFighterItems()
    {
        // Every item except the last, which is the trial slot handled after the loop.
        for (int i = 0; i < fighterItemList.Count - 1; i++)
        {
            // A per-iteration copy is needed because a C# for-loop variable is shared by all
            // closures made in the loop.
            int fighterIndex = i;
            var item = fighterItemList[i];
            // Old listeners are cleared because this runs on every refresh, and leftover handlers
            // would fire twice.
            item.BTN_CHOOSE.onClick.RemoveAllListeners();

            if (ConfigDataManager.configFighter.records.Count <= i)
            {
                item.IMG_AVATAR.color = Color.black;
                item.IMG_BG.material = SingletonMono<GlobalGUI>.I.GrayscaleMaterial;
                item.BTN_CHOOSE.interactable = false;
            }
            else
            {
                bool isAvailable = SingletonMono<DataManager>.I.IsUnlockCharacter(ConfigDataManager.configFighter.records[i].name);

                if (isAvailable)
                {
                    item.ShowData(ConfigDataManager.configFighter.records[fighterIndex].image, true);
                    item.BTN_CHOOSE.onClick.AddListener(delegate
                    {
                        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
                        ApplyCharacterOnBattle(fighterIndex);
                        // An unlocked pick by player one shows Done and hides Trial.
                        if (isPlayerChoose)
                        {
                            P1DoneBtn.gameObject.SetActive(true);
                            P1TrialBtn.gameObject.SetActive(false);
                        }
                    });
                }
                else
                {
                    item.ShowData(ConfigDataManager.configFighter.records[fighterIndex].image, false);
                    // In trial mode a locked fighter can still be picked, but player one then sees
                    // the Trial button instead of Done.
                    if (CharacterItem.TRIAL_MODE)
                    {
                        item.BTN_CHOOSE.onClick.AddListener(delegate
                        {
                            SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
                            ApplyCharacterOnBattle(fighterIndex);
                            if (isPlayerChoose)
                            {
                                P1DoneBtn.gameObject.SetActive(false);
                                P1TrialBtn.gameObject.SetActive(true);
                            }
                        });
                    }
                    else
                    {
                        item.BTN_CHOOSE.onClick.AddListener(delegate
                        {
                            SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
                            MessageWithOptionDialogParams param = new MessageWithOptionDialogParams();
                            param.option = "UNLOCK NOW";
                            // The first pack whose fighter list contains this name wins, checked
                            // in the order Pack1, Pack2, Pack3, Pack4, Noel; if none matches, the
                            // shop view opens.
                            param.OnOptionButton = () =>
                            {
                                if (System.Array.Exists(ShopManager.Pack1_Fighters, x => x == ConfigDataManager.configFighter.records[fighterIndex].name))
                                {
                                    DialogManager.Show(DialogIndex.BuyFighterPack1Dialog);
                                    return;
                                }

                                if (System.Array.Exists(ShopManager.Pack2_Fighters, x => x == ConfigDataManager.configFighter.records[fighterIndex].name))
                                {
                                    DialogManager.Show(DialogIndex.BuyFighterPack2Dialog);
                                    return;
                                }
                                if (System.Array.Exists(ShopManager.Pack3_Fighters, x => x == ConfigDataManager.configFighter.records[fighterIndex].name))
                                {
                                    DialogManager.Show(DialogIndex.BuyFighterPack3Dialog);
                                    return;
                                }
                                if (System.Array.Exists(ShopManager.Pack4_Fighters, x => x == ConfigDataManager.configFighter.records[fighterIndex].name))
                                {
                                    DialogManager.Show(DialogIndex.BuyFighterPack4Dialog);
                                    return;
                                }
                                if (System.Array.Exists(ShopManager.PackNoel_Fighters, x => x == ConfigDataManager.configFighter.records[fighterIndex].name))
                                {
                                    DialogManager.Show(DialogIndex.NoelPackDialog);
                                    return;
                                }

                                SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(() =>
                                {
                                    ViewManager.SwitchView(ViewIndex.ShopView);
                                });
                            };

                            param.msg = "This warrior hasn't unlocked!!";
                            DialogManager.Show(DialogIndex.MessageWithOptionDialog, param);
                        });
                    }
                }
            }
            // Clears every highlight; callers re-mark the current pick through
            // ApplyCharacterOnBattle.
            item.SetChoosed(false);
        }

        int cur = 0;

        // Moves unlocked items to the front in list order, then places the trial item right after
        // them. For items A (locked), B and C (unlocked): B goes to 0, C to 1, trial to 2, and A
        // ends up after them.
        for (int i = 0; i < fighterItemList.Count - 1; i++)
        {
            if (fighterItemList[i].IsUnlocked)
            {
                fighterItemList[i].transform.SetSiblingIndex(cur++);
            }
        }
        var trialItem = fighterItemList[fighterItemList.Count - 1];
        trialItem.transform.SetSiblingIndex(cur++);
        trialItem.ShowData("black", true);
        trialItem.BTN_CHOOSE.onClick.RemoveAllListeners();
        trialItem.BTN_CHOOSE.onClick.AddListener(OnChooseTrialMode);
    }
    public override void WalkedIn()
    {
        SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.VERUS);
        // Resets both picks and the stage each time the view is entered, before the loading screen
        // is closed.
        ReloadData();

        SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView();
    }
    public override void WalkedOut()
    {
        // Undoes the greying applied to player one's item in OnP1ChooseDone, so the next visit
        // starts with it selectable.
        fighterItemList[SingletonMono<GameManager>.I.player].IMG_BG.material = null;
        fighterItemList[SingletonMono<GameManager>.I.player].BTN_CHOOSE.interactable = true;

        SingletonMono<AudioManager>.I.StopMusic();
    }

    private void ReloadData()
    {
        // Takes a random map from GameManager and mirrors its index so OnChangeStage cycles from
        // there.
        SingletonMono<GameManager>.I.RandomMap();
        mapIndex = SingletonMono<GameManager>.I.map;
        if (stageName != null)
        {
            stageName.text = ConfigDataManager.configBattleMap.records[mapIndex].name;
        }

        P1DoneBtn.SetActive(true);
        P2DoneBtn.SetActive(false);
        // The opponent is set first, so the highlight and curSelectedIndex end on player one's
        // pick.
        isPlayerChoose = false;
        // The opponent gets index 1 if the saved hero is 0, otherwise index 0.
        var lastChoose = SingletonMono<DataManager>.I.saveData.lastHeroChoose == 0 ? 1 : 0;
        ApplyCharacterOnBattle(lastChoose);

        isPlayerChoose = true;
        // Player one restores the saved hero if it is unlocked or trial mode is on, otherwise
        // index 0; this call also saves the pick back to lastHeroChoose.
        ApplyCharacterOnBattle(CharacterItem.TRIAL_MODE || SingletonMono<DataManager>.I.IsUnlockCharacter(ConfigDataManager.configFighter.records[SingletonMono<DataManager>.I.saveData.lastHeroChoose].name) ? SingletonMono<DataManager>.I.saveData.lastHeroChoose : 0);

        // Runs the picked item's handler so the Done and Trial buttons match its lock state.
        fighterItemList[curSelectedIndex].BTN_CHOOSE.onClick.Invoke();
    }
}
