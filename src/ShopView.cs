/*
 * Builds and maintains a shop screen with one card per fighter config row that has a nonzero
 * unlock_price, leaving out NOEL_GIFT fighters the player does not own. Setup fills the zeni and
 * diamond labels and calls AddItems once to create the cards. PreWalkIn calls Refresh, which walks
 * the config again with the same filters and re-syncs each card's unlocked state and ad progress.
 * Each card's unlock control depends on its price_type: a confirmed currency purchase, ad-watch
 * progress, a store or pack dialog for negative prices, or a static label. TryToUnlockCharacter is
 * where every unlock path checks resources, unlocks the fighter and marks matching cards in the
 * shared shopItems list.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using System;
using Spine.Unity;
using UnityEngine.Events;

public class ShopView : View
{
    /// <summary>
    /// Balance labels, written in Setup and again after each successful unlock; Refresh does not
    /// touch them.
    /// </summary>
    public Text zenie;
    public Text diamond;

    /// <summary>
    /// Parent transform that every instantiated card is attached to.
    /// </summary>
    public Transform itemListRoot;
    /// <summary>
    /// Card prefab; each instance must carry a ShopItem component, because AddItems uses its fields
    /// right after GetComponent.
    /// </summary>
    public GameObject shopItem;
    
    /// <summary>
    /// Stays null until AddItems runs, then holds the cards in config order, and each card keeps
    /// its config row in fighterIndex.
    /// </summary>
    List<ShopItem> shopItems;
    
    /// <summary>
    /// Shows the current balances, then builds the card list; later calls do not rebuild it because
    /// of the guard in AddItems.
    /// </summary>
    public override void Setup(ViewParams viewParams)
    {
        zenie.text = SingletonMono<DataManager>.I.zeni.ToString();
        diamond.text = SingletonMono<DataManager>.I.diamond.ToString();
        AddItems();
    }
    
    /// <summary>
    /// Shows the shop UI layer and re-syncs the cards before handing over to the base view logic.
    /// </summary>
    public override bool PreWalkIn()
    {
        SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.SHOP);
        Refresh();
        return base.PreWalkIn();
    }

    /// <summary>
    /// Starts the arcade music once the view is in and closes the loading overlay opened by the
    /// view switch.
    /// </summary>
    public override void WalkedIn()
    {
        SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.ARCADE);
        SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView();
    }
    
    public override void WalkedOut()
    {
        SingletonMono<AudioManager>.I.StopMusic();
    }

    /// <summary>
    /// Re-applies the saved unlock state to existing cards; for locked cards it updates the price
    /// only for ADS and DIRECT_ADS rows and leaves the other card types as AddItems set them.
    /// </summary>
    public override void Refresh()
    {
        // With no cards built yet there is nothing to sync, so a call before Setup has no effect.
        if(shopItems == null)
            return;
            
        // Rows are skipped by the same two filters AddItems uses, and a row that got no card when
        // the list was built (a gift fighter owned since) is skipped too, so that j walks
        // shopItems in step with the built list.
        List<ConfigFighterRecord> fighterDataList = ConfigDataManager.configFighter.records;
        int j = 0;
        for(int i = 0; i < fighterDataList.Count; i++)
        {
            if(fighterDataList[i].unlock_price == 0)
                continue;
                
            if(!SingletonMono<DataManager>.I.IsUnlockCharacter(fighterDataList[i].name) 
                && fighterDataList[i].price_type == CurrencyType.NOEL_GIFT)
                continue;

            // A row that passed the filters but has no card (j has run out, or the next card
            // belongs to a later row) is skipped without advancing j.
            if(j >= shopItems.Count || shopItems[j].fighterIndex != i)
                continue;
                
            if(SingletonMono<DataManager>.I.IsUnlockCharacter(fighterDataList[i].name))
            {
                shopItems[j].SetUnlocked(true);
            }
            else
            {
                if(fighterDataList[i].price_type == CurrencyType.ADS)
                {
                    // The shown price is the magnitude of unlock_price, so -5 and 5 both show 5;
                    // the watched count for ADS cards is passed as 0 here and in AddItems.
                    shopItems[j].SetPrice(fighterDataList[i].price_type, Mathf.Abs(fighterDataList[i].unlock_price), 0);
                }
                else if(fighterDataList[i].price_type == CurrencyType.DIRECT_ADS)
                {
                    int watchedCount = 0;
                    // Only these four names have their own saved counters; any other DIRECT_ADS
                    // fighter keeps watchedCount at 0.
                    switch(fighterDataList[i].name)
                    {
                        case "FRIEZA":
                            watchedCount = SingletonMono<DataManager>.I.saveData.friezaAdsWatched;
                            break;
                        case "FUTURE 17":
                            watchedCount = SingletonMono<DataManager>.I.saveData.futureAdsWatched;
                            break;
                        case "FRIEZA GOLD":
                            watchedCount = SingletonMono<DataManager>.I.saveData.frieza3AdsWatched;
                            break;
                        case "BLUE VEGETA":
                            watchedCount = SingletonMono<DataManager>.I.saveData.blueVegetaAdsWatched;
                            break;
                    }
                    
                    shopItems[j].SetPrice(fighterDataList[i].price_type, Mathf.Abs(fighterDataList[i].unlock_price), watchedCount);
                }
            }

            j++;
        }
    }
    
    /// <summary>
    /// Creates one card per included config row and sets its button, label and price by price_type;
    /// fighters that are already owned get SetUnlocked instead.
    /// </summary>
    void AddItems()
    {
        // Builds at most once, so repeated Setup calls cannot add duplicate cards under
        // itemListRoot.
        if(shopItems != null)
            return;
            
        shopItems = new List<ShopItem>();
        List<ConfigFighterRecord> fighterDataList = ConfigDataManager.configFighter.records;
        int fighterCount = fighterDataList.Count;
        for(int i = 0; i < fighterCount; i++)
        {
            if(fighterDataList[i].unlock_price == 0)
                continue;
                
            if(!SingletonMono<DataManager>.I.IsUnlockCharacter(fighterDataList[i].name) 
                && fighterDataList[i].price_type == CurrencyType.NOEL_GIFT)
                continue;
                
            // A per-iteration copy for the click lambdas; a for-loop's i is one shared variable,
            // so lambdas capturing it would all see its final value, fighterCount.
            int fighterIndex = i;
            GameObject go = Instantiate(shopItem);
            go.transform.SetParent(itemListRoot);
            // SetParent keeps world scale by default, which can leave the card scaled against the
            // parent; resetting localScale gives it the prefab's own size.
            go.transform.localScale = Vector3.one;
            
            ShopItem item = go.GetComponent<ShopItem>();
            item.DisplayText.text = fighterDataList[i].display_name;
            item.IMG_FIGHTER.Skeleton.SetSkin(fighterDataList[i].skin_name);
            item.IMG_FIGHTER.Skeleton.SetSlotsToSetupPose();
            // Random.Range with ints excludes the upper bound, so each card plays one of idle_1_1,
            // idle_2_1 or idle_3_1 in a loop on track 0.
            item.IMG_FIGHTER.AnimationState.SetAnimation(0, string.Format("idle_{0}_1", UnityEngine.Random.Range(1, 4)), true);
            item.fighterIndex = fighterIndex;
            // The card is listed before its state is set, so an unlock on build finds it.
            shopItems.Add(item);

            if(!SingletonMono<DataManager>.I.IsUnlockCharacter(fighterDataList[i].name))
            {
                if(fighterDataList[i].price_type == CurrencyType.NOEL_GIFT)
                {
                    item.BTN_UNLOCK.gameObject.SetActive(false);
                    item.OBJ_UNLOCKED.SetActive(false);
                    item.OBJ_GOTOSTORE.SetActive(true);
                    
                    item.OBJ_GOTOSTORE.GetComponent<Button>().onClick.RemoveAllListeners();
                    item.OBJ_GOTOSTORE.GetComponent<Button>().onClick.AddListener(() => {
                    });
                    item.OBJ_GOTOSTORE.GetComponentInChildren<Text>().text = "NOEL GIFT";
                }
                else if(fighterDataList[i].unlock_price < 0)
                {
                    item.BTN_UNLOCK.gameObject.SetActive(false);
                    item.OBJ_UNLOCKED.SetActive(false);
                    item.OBJ_GOTOSTORE.SetActive(true);
                    
                    // RemoveAllListeners clears only listeners added from code, so the card starts
                    // with no runtime click handlers before its store action is added.
                    item.OBJ_GOTOSTORE.GetComponent<Button>().onClick.RemoveAllListeners();
                    // Position of this fighter's name in sCharacterBuyList, or -1; tmp is declared
                    // inside the loop body, so each card's lambda keeps its own value.
                    int tmp = Array.FindIndex(ShopManager.sCharacterBuyList, x => fighterDataList[fighterIndex].name == x);
                    if(tmp >= 0)
                    {
                        item.OBJ_GOTOSTORE.GetComponent<Image>().color = new Color(0.2f, 1f, 0f);
                        item.OBJ_GOTOSTORE.GetComponentInChildren<Text>().text = "UNLOCK NOW";
                        item.OBJ_GOTOSTORE.GetComponent<Button>().onClick.AddListener(() => {
                            SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
                            
                            ShowIAPCharacterDialogParams showIAPCharacterDialogParams = new ShowIAPCharacterDialogParams();
                            showIAPCharacterDialogParams.SkinName = fighterDataList[fighterIndex].skin_name;
                            // The IAP index and pack entry both come from tmp: a fighter found at
                            // position 2 opens IAP index 23 with sCharacterPackList[2].
                            showIAPCharacterDialogParams.IAPIndex = 21 + tmp;
                            showIAPCharacterDialogParams.PackDialog = ShopManager.sCharacterPackList[tmp];
                            DialogManager.Show(DialogIndex.ShowIAPCharacterDialog, showIAPCharacterDialogParams);
                        });
                    }
                    else
                    {
                        // The first pack list that contains the name wins; a name found in none of
                        // the four lists leaves packIndex at -1.
                        int packIndex = -1;
                        if(Array.Exists(ShopManager.Pack1_Fighters, x => x == fighterDataList[fighterIndex].name))
                        {
                            packIndex = 0;
                        }
                        else if(Array.Exists(ShopManager.Pack2_Fighters, x => x == fighterDataList[fighterIndex].name))
                        {
                            packIndex = 1;
                        }
                        else if(Array.Exists(ShopManager.Pack3_Fighters, x => x == fighterDataList[fighterIndex].name))
                        {
                            packIndex = 2;
                        }
                        else if(Array.Exists(ShopManager.Pack4_Fighters, x => x == fighterDataList[fighterIndex].name))
                        {
                            packIndex = 3;
                        }
                        
                        if(packIndex >= 0)
                        {
                            item.OBJ_GOTOSTORE.GetComponent<Image>().color = new Color(0.2f, 1f, 0f);
                            item.OBJ_GOTOSTORE.GetComponentInChildren<Text>().text = "UNLOCK NOW";
                            item.OBJ_GOTOSTORE.GetComponent<Button>().onClick.AddListener(() => {
                                // The pack position maps to a dialog index offset by 14, so a
                                // Pack3 fighter (packIndex 2) shows dialog 16.
                                DialogManager.Show((DialogIndex)(14 + packIndex));
                            });
                        }
                        else
                        {
                            // A negative-price fighter that is in no buy or pack list gets a
                            // button that goes to the IAP shop view, the same action as OnIAP.
                            item.OBJ_GOTOSTORE.GetComponent<Button>().onClick.AddListener(() => {
                                SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
                                SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(()=>{
                                    ViewManager.SwitchView(ViewIndex.IAPShopView);
                                });
                            });
                        }
                    }
                    
                    // A DIAMOND row priced exactly -200 overrides the store setup just done: the
                    // card becomes either a cooldown card or a direct-purchase card with price
                    // 200.
                    if(fighterDataList[i].unlock_price == -200 && fighterDataList[i].price_type == CurrencyType.DIAMOND)
                    {
                        // Within 86400 seconds (24 hours) of saveData.starterPackTime, the card
                        // gets a StarterPackCooldown component and keeps the store button.
                        if((DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.starterPackTime).TotalSeconds < 86400)
                        {
                            go.AddComponent<StarterPackCooldown>();
                        }
                        else
                        {
                            // Once the day has passed, the store object is hidden and the unlock
                            // button is shown; the store listener added earlier stays on the
                            // hidden object.
                            item.BTN_UNLOCK.gameObject.SetActive(true);
                            item.OBJ_UNLOCKED.SetActive(false);
                            item.OBJ_GOTOSTORE.SetActive(false);

                            item.BTN_UNLOCK.onClick.RemoveAllListeners();
                            item.BTN_UNLOCK.onClick.AddListener(() => {
                                SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
                                YesNoDialogParams conformDialParams = new YesNoDialogParams();
                                // The unlock happens only if the player confirms in the yes/no
                                // dialog; closing the dialog any other way changes nothing.
                                conformDialParams.OnYesOption = delegate{ TryToUnlockCharacter(fighterIndex); };
                                conformDialParams.msg = string.Format("Are you sure you want to buy {0}?", fighterDataList[fighterIndex].display_name);
                                DialogManager.Show(DialogIndex.YesNoDialog, conformDialParams);
                            });
                            
                            item.SetPrice(fighterDataList[i].price_type, Mathf.Abs(fighterDataList[i].unlock_price), 0);
                        }
                    }
                }
                else if(fighterDataList[i].price_type == CurrencyType.ADS)
                {
                    // ADS fighters unlock from the game-wide ad total; the red button opens the
                    // achievement dialog instead of buying.
                    item.BTN_UNLOCK.gameObject.SetActive(true);
                    item.BTN_UNLOCK.image.color = Color.red;
                    item.OBJ_UNLOCKED.SetActive(false);
                    item.OBJ_GOTOSTORE.SetActive(false);
                    int watchedCount = SingletonMono<DataManager>.I.saveData.totalAdsWatched;
                    int price = Mathf.Abs(fighterDataList[i].unlock_price);
                    
                    item.BTN_UNLOCK.onClick.RemoveAllListeners();
                    item.BTN_UNLOCK.onClick.AddListener(()=> {
                        DialogManager.Show(DialogIndex.AchievementDialog);
                    });
                    
                    item.SetPrice(fighterDataList[i].price_type, price, 0);
                    // With totalAdsWatched already at or above the price, the fighter unlocks
                    // while the list is being built, and the unlock message shows then.
                    if(watchedCount >= price)
                    {
                        TryToUnlockCharacter(fighterIndex);
                    }
                        
                }
                else if(fighterDataList[i].price_type == CurrencyType.DIRECT_ADS)
                {
                    // DIRECT_ADS fighters unlock after a number of rewarded videos counted per
                    // fighter; fighterName and price are copied for the click lambda.
                    item.BTN_UNLOCK.gameObject.SetActive(true);
                    item.BTN_UNLOCK.image.color = Color.blue;
                    item.OBJ_UNLOCKED.SetActive(false);
                    item.OBJ_GOTOSTORE.SetActive(false);
                    string fighterName = fighterDataList[i].name;
                    int price = Mathf.Abs(fighterDataList[i].unlock_price);
                    
                    item.BTN_UNLOCK.onClick.RemoveAllListeners();
                    item.BTN_UNLOCK.onClick.AddListener(()=> {
                        // A video is requested only if one is available; otherwise the player gets
                        // a "come back later" message and no counter changes.
                        if(SingletonMono<AdsManager>.I.IsVideoAvaiable())
                            SingletonMono<AdsManager>.I.ShowVideo((error) => {
                                // Only a video that ends with AdsVideoEndError.None counts; any
                                // other result leaves every counter as it was.
                                if(error == AdsManager.AdsVideoEndError.None)
                                {
                                    Singleton<GameDataManager>.I.WatchAds("UNLOCK_CHARACTER");
                                    switch(fighterName)
                                    {
                                        case "FRIEZA":
                                            SingletonMono<TrackingManager>.I.TrackEvent("CHAR_UNLOCKBYADS_1");
                                            // Each ad adds one to this fighter's counter; with
                                            // price 3 and a count of 2, one more ad makes 3 >= 3
                                            // and the unlock runs.
                                            SingletonMono<DataManager>.I.saveData.friezaAdsWatched++;
                                            if(SingletonMono<DataManager>.I.saveData.friezaAdsWatched >= price)
                                            {
                                                TryToUnlockCharacter(fighterIndex);
                                            }
                                            break;
                                        case "FUTURE 17":
                                            SingletonMono<TrackingManager>.I.TrackEvent("CHAR_UNLOCKBYADS_2");
                                            SingletonMono<DataManager>.I.saveData.futureAdsWatched++;
                                            if(SingletonMono<DataManager>.I.saveData.futureAdsWatched >= price)
                                            {
                                                TryToUnlockCharacter(fighterIndex);
                                            }
                                            break;
                                        case "FRIEZA GOLD":
                                            SingletonMono<TrackingManager>.I.TrackEvent("CHAR_UNLOCKBYADS_3");
                                            SingletonMono<DataManager>.I.saveData.frieza3AdsWatched++;
                                            if(SingletonMono<DataManager>.I.saveData.frieza3AdsWatched >= price)
                                            {
                                                TryToUnlockCharacter(fighterIndex);
                                            }
                                            break;
                                        case "BLUE VEGETA":
                                            SingletonMono<TrackingManager>.I.TrackEvent("CHAR_UNLOCKBYADS_4");
                                            SingletonMono<DataManager>.I.saveData.blueVegetaAdsWatched++;
                                            if(SingletonMono<DataManager>.I.saveData.blueVegetaAdsWatched >= price)
                                            {
                                                TryToUnlockCharacter(fighterIndex);
                                            }
                                            break;
                                    }
                                    
                                    // The save follows the increment and any unlock, so the new
                                    // count persists; Refresh then redraws this card's progress. A
                                    // fighter name outside the switch is still saved and
                                    // refreshed, with no counter change.
                                    SingletonMono<DataManager>.I.SaveGameData();
                                    SingletonMono<DataManager>.I.ViewRewaredAds();
                                    Refresh();
                                }
                            });
                        else
                        {
                            MessageDialogParams msgDialParams = new MessageDialogParams();
                            msgDialParams.msg = "Ads not available! Please come back later!";
                            DialogManager.Show(DialogIndex.MessageDialog, msgDialParams);
                        }
                    });
                    
                    // Reads the saved per-fighter count so the card shows progress at build time
                    // and unlocks at once if the threshold was already reached.
                    int actionWachedAdsCount = 0;
                    switch(fighterName)
                    {
                        case "FRIEZA":
                            actionWachedAdsCount = SingletonMono<DataManager>.I.saveData.friezaAdsWatched;
                            break;
                        case "FUTURE 17":
                            actionWachedAdsCount = SingletonMono<DataManager>.I.saveData.futureAdsWatched;
                            break;
                        case "FRIEZA GOLD":
                            actionWachedAdsCount = SingletonMono<DataManager>.I.saveData.frieza3AdsWatched;
                            break;
                        case "BLUE VEGETA":
                            actionWachedAdsCount = SingletonMono<DataManager>.I.saveData.blueVegetaAdsWatched;
                            break;
                    }
                    
                    item.SetPrice(fighterDataList[i].price_type, price, actionWachedAdsCount);
                    if(actionWachedAdsCount >= price)
                    {
                        TryToUnlockCharacter(fighterIndex);
                    }
                }
                else if(fighterDataList[i].price_type == CurrencyType.COMMING_SOON)
                {
                    // Coming-soon fighters get no buy button; the unlocked object is shown with a
                    // label instead.
                    item.BTN_UNLOCK.gameObject.SetActive(false);
                    item.OBJ_UNLOCKED.SetActive(true);
                    item.OBJ_UNLOCKED.GetComponentInChildren<Text>().text = "COMMING SOON!";
                    item.OBJ_GOTOSTORE.SetActive(false);
                }
                else
                {
                    // Remaining price types, such as ZENI and DIAMOND with a positive price, get a
                    // buy button that asks for confirmation before TryToUnlockCharacter.
                    item.BTN_UNLOCK.gameObject.SetActive(true);
                    item.OBJ_UNLOCKED.SetActive(false);
                    item.OBJ_GOTOSTORE.SetActive(false);

                    item.BTN_UNLOCK.onClick.RemoveAllListeners();
                    item.BTN_UNLOCK.onClick.AddListener(() => {
                        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
                        YesNoDialogParams conformDialParams = new YesNoDialogParams();
                        conformDialParams.OnYesOption = delegate{ TryToUnlockCharacter(fighterIndex); };
                        conformDialParams.msg = string.Format("Are you sure you want to buy {0}?", fighterDataList[fighterIndex].display_name);
                        DialogManager.Show(DialogIndex.YesNoDialog, conformDialParams);
                    });
                    
                    item.SetPrice(fighterDataList[i].price_type, Mathf.Abs(fighterDataList[i].unlock_price), 0);
                }
            }
            else
            {
                item.SetUnlocked(true);
            }
        }
    }

    /// <summary>
    /// Unlocks the fighter at config row fighterIndex if the player can pay, then updates the
    /// balance labels and every card for that row; otherwise it only shows a message.
    /// </summary>
    void TryToUnlockCharacter(int fighterIndex)
    {
        var characterRecord = ConfigDataManager.configFighter.records[fighterIndex];
        // && binds tighter than ||, so this passes in three cases: ZENI with enough zeni, DIAMOND
        // with enough diamonds, or any ADS or DIRECT_ADS row with no balance check. For example,
        // DIAMOND priced -200 with 150 diamonds fails, since 150 < 200.
        if(characterRecord.price_type == CurrencyType.ZENI
            && SingletonMono<DataManager>.I.zeni >= Mathf.Abs(characterRecord.unlock_price)
            ||
            characterRecord.price_type == CurrencyType.DIAMOND
            && SingletonMono<DataManager>.I.diamond >= Mathf.Abs(characterRecord.unlock_price)
            ||
            (characterRecord.price_type == CurrencyType.ADS
            || characterRecord.price_type == CurrencyType.DIRECT_ADS
            )
        )
        {
            // The price is passed as a magnitude; the labels are read again right after this call,
            // so they show whatever balances UnlockNewCharacter leaves behind.
            SingletonMono<DataManager>.I.UnlockNewCharacter(characterRecord.price_type, Mathf.Abs(characterRecord.unlock_price), characterRecord.name);
            zenie.text = SingletonMono<DataManager>.I.zeni.ToString();
            diamond.text = SingletonMono<DataManager>.I.diamond.ToString();
            int fCount = shopItems.Count;
            // Matches cards by config row rather than by list position, because rows without cards
            // make the two differ.
            for(int j = 0; j < fCount; j++)
            {
                if(shopItems[j].fighterIndex == fighterIndex)
                {
                    shopItems[j].SetUnlocked(true);
                }
            }
            
            MessageDialogParams msgDialParams = new MessageDialogParams();
            msgDialParams.msg = "You have unlocked a new warrior!!";
            DialogManager.Show(DialogIndex.MessageDialog, msgDialParams);
        }
        else
        {
            // Every other case ends here, including price types such as NOEL_GIFT or COMMING_SOON
            // that no branch above accepts.
            MessageDialogParams msgDialParams = new MessageDialogParams();
            msgDialParams.msg = "You don't have enough resources to unlock!!";
            DialogManager.Show(DialogIndex.MessageDialog, msgDialParams);
        }
    }
    
    /// <summary>
    /// Plays the choose sound and passes the switch to the IAP shop view to the loading view as a
    /// callback.
    /// </summary>
    public void OnIAP()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
        SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(()=>{
            ViewManager.SwitchView(ViewIndex.IAPShopView);
        });
    }
    
    public void OnBack()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
        SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(()=>{
            // When the shop was entered from the menu, or from the shop itself, going back uses
            // BackEmptyWithView toward MenuView; any other previous view is returned to with
            // SwitchPrevious.
            if(ViewManager.GetPreviousView() == ViewIndex.MenuView || ViewManager.GetPreviousView() == ViewIndex.ShopView)
                ViewManager.BackEmptyWithView(ViewIndex.MenuView);
            else
                ViewManager.SwitchPrevious();
        });
    }
}
