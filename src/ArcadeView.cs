/*
 * Drives the fighter-select screen used before training, tournament and other play modes. Setup
 * creates one list item per fighter record on its first call, then UpdateUI rebinds every button
 * on each Setup and Refresh. WalkedIn restores the saved choice through CharacterClickByIndex,
 * which keeps _selectedFighter, the highlighted item and the saved last choice in step. The last
 * item is a special Stickman slot. OnFight hands the chosen index to GameManager and branches on
 * the game mode, while OnChangeStage cycles the map index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ArcadeView : View
{
    public Text LBL_ZENIE;

    public Transform fighterListContent;
    public GameObject characterItem;
    
    /// <summary>
    /// Built once by InitData, one entry per fighter record in record order, so an item's index is
    /// also its record index and the value passed to CharacterClickByIndex.
    /// </summary>
    private List<CharacterItem> _characterItems;
    
    /// <summary>
    /// Index of the highlighted item; it starts at 0 so the first CharacterClickByIndex call
    /// unhighlights an existing item.
    /// </summary>
    private int _selectedFighter;
    
    public Spine.Unity.SkeletonGraphic charImage;

    private int _selectedMap;
    
    public Text stageName;
    public override void Setup(ViewParams viewParams)
    {
        LBL_ZENIE.text = DataManager.I.zeni.ToString();
        // Trial mode is only possible in modes ordered at or below TRANING in GameMode. TRIAL_MODE
        // is a static flag shared by every CharacterItem, and UpdateUI and WalkedIn read it later.
        CharacterItem.TRIAL_MODE = GameManager.I.gameMode <= GameMode.TRANING ? Singleton<GameDataManager>.I.IsTrialAvailable() : false;
        // Items are created only on the first Setup; later calls reuse them and just rebind them
        // in UpdateUI.
        if (_characterItems == null)
        {
            InitData();
        }
        UpdateUI();
    }
    public override void Refresh()
    {
        UpdateUI();
        base.Refresh();
    }
    
    public override void WalkedIn()
    {
        SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.ARCADE);
        SingletonMono<GameManager>.I.RandomMap();
        if (stageName != null)
        {
            stageName.text = ConfigDataManager.configBattleMap.records[0].name;   
        }
        // In trial mode the saved choice is restored as is. Otherwise it is restored only if that
        // fighter is unlocked, and item 0 is used if not.
        CharacterClickByIndex(CharacterItem.TRIAL_MODE
            ? DataManager.I.saveData.lastHeroChoose
            : DataManager.I.IsUnlockCharacter(
                ConfigDataManager.configFighter.records[DataManager.I.saveData.lastHeroChoose].name)
                ? DataManager.I.saveData.lastHeroChoose
                : 0);
        SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView(null);
    }

    public void OnBack()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
        // The view switch runs in the callback passed to StartoadView, so it happens as part of
        // the loading transition and not immediately.
        GlobalGUI.I.loadUIView.StartoadView(()=>
        {
            ViewManager.SwitchView(ViewIndex.SelectModeView);
        });
    }
    private void CharacterClickByIndex(int index)
    {
        // For the last item the record lookup falls back to record 0, and that record's skin is
        // then replaced by the Stickman skin below.
        var characterRecord = ConfigDataManager.configFighter.records[index < _characterItems.Count-1 ? index : 0];
        if (index == _characterItems.Count - 1)
        {
            charImage.Skeleton.SetSkin("Stickman");
            // Resetting the slots to the setup pose after SetSkin makes the new skin's attachments
            // show.
            charImage.Skeleton.SetSlotsToSetupPose();   
        }
        else
        {
            charImage.Skeleton.SetSkin(characterRecord.skin_name);
            charImage.Skeleton.SetSlotsToSetupPose();
        }
        // The previous highlight is cleared before the new one is set, so only one item shows as
        // chosen. The index is also written to save data for the next WalkedIn.
        _characterItems[_selectedFighter].SetChoosed(false);
        _characterItems[index].SetChoosed(true);
        _selectedFighter = index;
        DataManager.I.saveData.lastHeroChoose = index;
    }



    public void OnFight()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        GameManager.I.player = _selectedFighter;
        if (GameManager.I.gameMode == GameMode.TRANING)
        {
            GameManager.I.OnPlay();   
        }
        else if (GameManager.I.gameMode == GameMode.TOURNAMENT)
        {
            // Both -1 and the last record index, which is the Stickman slot, are replaced by a
            // random fighter taken from GetUnlockedFighter.
            if (GameManager.I.player == -1 || GameManager.I.player == ConfigDataManager.configFighter.records.Count-1)
            {
            List<int> playableFighters = GameManager.I.GetUnlockedFighter();
            GameManager.I.player = playableFighters[UnityEngine.Random.Range(0, playableFighters.Count)];
            }
            var fighterName = ConfigDataManager.configFighter.records[GameManager.I.player].name;
            Singleton<TournamentManager>.I.JoinTournament(fighterName);
            GlobalGUI.I.loadUIView.StartoadView(()=>{
                ViewManager.SwitchView(ViewIndex.TournamentMainView);
            });
        }
        else
        {
            // Modes other than training and tournament open a booster dialog, and which one
            // depends on whether the booster pack was bought.
            if (Singleton<GameDataManager>.I.IsBoughtIAPPack("com.dragon.booster"))
            {
                DialogManager.Show(DialogIndex.BoosterDialogAfterBuyIAP);
            }
            else
            {
                DialogManager.Show(DialogIndex.BoosterDialog);
            }
        }
    }

    public override bool PreWalkIn()
    {
        SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.ARCADE);
        return base.PreWalkIn();
    }

    public override void WalkedOut()
    {
        SingletonMono<AudioManager>.I.StopMusic();
    }

    public void OnChangeStage()
    {
        _selectedMap++;
        // The index wraps around. With three map records, index 2 becomes 3 here and is reset to
        // 0.
        if (_selectedMap >= ConfigDataManager.configBattleMap.records.Count)
        {
            _selectedMap = 0;
        }

        GameManager.I.map = _selectedMap;
        var data = ConfigDataManager.configBattleMap.records[_selectedMap];
        if (stageName != null)
        {
            stageName.text = data.name;   
        }
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
    }
    
    private void InitData()
    {
        _characterItems = new List<CharacterItem>();
        var records = ConfigDataManager.configFighter.records;
        var fighterCount = records.Count + 1;
        for ( var i = 0; i < fighterCount; i++ )
        {
            if (ConfigDataManager.configFighter.records.Count <= i)
            {
                
                continue;
            }

            var item = Instantiate(characterItem);
            // The item is parented under the list content so the list lays it out, and its scale
            // is set back to one after parenting.
            item.transform.SetParent(fighterListContent);
            item.transform.localScale = Vector3.one;
            _characterItems.Add(item.GetComponent<CharacterItem>());
            // Coming-soon fighters get a hidden item, so item indexes stay record indexes.
            item.SetActive(ConfigDataManager.configFighter.records[i].price_type != CurrencyType.COMMING_SOON);
        }
    }
    
    private void UpdateUI()
    {
        var records = ConfigDataManager.configFighter.records;
        var fighterCount = records.Count;
        for (var i = 0; i < _characterItems.Count; i++)
        {
            // This copies the loop variable. A for-loop variable is shared across iterations, so
            // lambdas capturing i directly would all see its final value.
            var i1 = i;
            var item = _characterItems[i];
            // UpdateUI runs on every Setup and Refresh, so old listeners are removed first and
            // each click still fires one handler.
            item.BTN_CHOOSE.onClick.RemoveAllListeners();
            if (ConfigDataManager.configFighter.records.Count <= i)
            {
                item.IMG_AVATAR.color = Color.black;
                item.IMG_BG.material = SingletonMono<GlobalGUI>.I.GrayscaleMaterial;
                item.BTN_CHOOSE.interactable = false;
                continue;
            }
            if (DataManager.I.IsUnlockCharacter(ConfigDataManager.configFighter.records[i].name))
            {
                item.ShowData(ConfigDataManager.configFighter.records[i].image, true);
                item.BTN_CHOOSE.onClick.AddListener(()=>
                {
                    SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
                    CharacterClickByIndex(i1);
                });
            }
            else
            {
                item.ShowData(ConfigDataManager.configFighter.records[i].image, false);
                // In trial mode, locked fighters can still be selected. Otherwise, clicking one
                // opens an unlock prompt.
                if (CharacterItem.TRIAL_MODE)
                {
                    item.BTN_CHOOSE.onClick.AddListener(()=>
                    {
                        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
                        CharacterClickByIndex(i1);
                    });
                }
                
                else
                {
                    item.BTN_CHOOSE.onClick.AddListener(()=>
                    {
                        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
                        var dialogParams = new MessageWithOptionDialogParams();
                        dialogParams.option = "UNLOCK NOW";
                        // The pack arrays are checked in order, and the first one that contains
                        // the fighter's name picks the purchase dialog. A fighter found in no pack
                        // sends the player to the shop.
                        dialogParams.OnOptionButton = ()=>{
                        if (Array.Exists(ShopManager.Pack1_Fighters, x => x == ConfigDataManager.configFighter.records[i1].name))
                        {
                            DialogManager.Show(DialogIndex.BuyFighterPack1Dialog);       
                        }
                        else if (Array.Exists(ShopManager.Pack2_Fighters, x => x == ConfigDataManager.configFighter.records[i1].name))
                        {
                            DialogManager.Show(DialogIndex.BuyFighterPack2Dialog);       
                        }
                        else if (Array.Exists(ShopManager.Pack3_Fighters, x => x == ConfigDataManager.configFighter.records[i1].name))
                        {
                            DialogManager.Show(DialogIndex.BuyFighterPack3Dialog);       
                        }
                        else if (Array.Exists(ShopManager.Pack4_Fighters, x => x == ConfigDataManager.configFighter.records[i1].name))
                        {
                            DialogManager.Show(DialogIndex.BuyFighterPack4Dialog);       
                        }
                        else if (Array.Exists(ShopManager.Pack5_Fighters, x => x == ConfigDataManager.configFighter.records[i1].name))
                        {
                            DialogManager.Show(DialogIndex.BuyFighterPack5Dialog);       
                        }
                        else if (Array.Exists(ShopManager.PackNoel_Fighters, x => x == ConfigDataManager.configFighter.records[i1].name))
                        {
                            DialogManager.Show(DialogIndex.NoelPackDialog);       
                        }
                        else{
                            SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(()=>{
                                ViewManager.SwitchView(ViewIndex.ShopView);
                            });        
                        }
                        };
                        
                        dialogParams.msg = "This warrior hasn't unlocked!!";
                        DialogManager.Show(DialogIndex.MessageWithOptionDialog, dialogParams);
                        
                    });
                }
                item.SetChoosed(false);
            }
        }

        // Items reporting IsUnlocked are moved to the front in record order. For example, if items
        // 0 and 2 are unlocked they take sibling positions 0 and 1, and the last item is then set
        // to the next index.
        var position = 0;
        for (var i = 0; i < _characterItems.Count; i++)
        {
            if (_characterItems[i].IsUnlocked)
            {
                _characterItems[i].transform.SetSiblingIndex(position++);
            }
        }

        // The last item is always rebuilt as the Stickman slot. It is shown with the "black" image
        // as available and bound to select its own index, whatever the loop above set for it.
        var charItem = _characterItems[_characterItems.Count - 1];
        charItem.transform.SetSiblingIndex(position++);
        charItem.ShowData("black", true);
        charItem.BTN_CHOOSE.onClick.RemoveAllListeners();
        charItem.BTN_CHOOSE.onClick.AddListener(()=>{
            SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
            CharacterClickByIndex(_characterItems.Count-1);
        });
    }
}
