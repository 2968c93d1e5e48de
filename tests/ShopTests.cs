/*
 * Checks the fighter shop, the currency shop and the menu's pack dialogs by tapping handlers or
 * invoking button clicks, then reading the rendered text and the saved data. DataManager holds
 * zeni, diamonds and unlocked fighters, while GameDataManager's data records in-app purchases.
 * AppStore.PayPurchases decides whether a purchase is paid, so the tests that turn it on turn it
 * off in finally for the tests that follow. Snapshots of the PlayerPrefs save strings show that
 * failed or unpaid buys write nothing.
 */
using System;
using System.Linq;
using Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    static DataManager Data => SingletonMono<DataManager>.I;
    /// <summary>
    /// Cast on every read, so each read sees the current purchase record.
    /// </summary>
    static GameDataManager.SaveData Bought => (GameDataManager.SaveData)Singleton<GameDataManager>.I.GetData();

    static void Tap(string handler)
    {
        Commands.Run("tap " + handler);
        EngineLoop.Run(1f);
    }

    static ShopItem Card(string fighter)
    {
        // Single throws when no card, or more than one card, shows this text.
        return UnityEngine.Object.FindObjectsOfType<ShopItem>().Single(c => c.DisplayText.text == fighter);
    }

    static void Click(GameObject button)
    {
        // Fires the button's listeners directly, without the command host, then runs a second of
        // frames.
        button.GetComponent<Button>().onClick.Invoke();
        EngineLoop.Run(1f);
    }

    [Fact]
    public void TheFighterShopSellsForZeniOrDiamondsOnlyWithEnough()
    {
        BootToMenu();
        Data.AddZeni(1500);
        Data.AddDiamond(200);
        // Dating the starter pack 25 hours back puts it past its day, so its row sells for
        // diamonds.
        Data.saveData.starterPackTime = DateTime.Now.AddHours(-25);
        Tap("MenuView.OnShop");
        Assert.Contains("view: ShopView", Commands.Show());

        Click(Card("FIGHTER_7").BTN_UNLOCK.gameObject);
        Assert.Contains("Are you sure you want to buy FIGHTER_7?", Commands.Show());
        Commands.Run("tap YesNoDialog.OnYes");
        Assert.True(Data.IsUnlockCharacter("FIGHTER_7"));
        // The 1500 added zeni drop to 500 after this purchase.
        Assert.Equal(500, Data.zeni);
        Assert.Contains("zenie: 500", Commands.Show());
        Assert.Contains("msg: You have unlocked a new warrior!!", Commands.Show());
        Assert.True(Card("FIGHTER_7").OBJ_UNLOCKED.activeSelf);
        Assert.False(Card("FIGHTER_7").BTN_UNLOCK.gameObject.activeSelf);
        Commands.Run("tap MessageDialog.OnBack");

        // The starter row sells for its diamond price once its day has passed.
        Assert.Equal("x200", Card("VEGETA").LBL_PRICE.text);
        Click(Card("VEGETA").BTN_UNLOCK.gameObject);
        Commands.Run("tap YesNoDialog.OnYes");
        Assert.True(Data.IsUnlockCharacter("VEGETA"));
        // The 200 added diamonds are spent on the x200 price.
        Assert.Equal(0, Data.diamond);
        Commands.Run("tap MessageDialog.OnBack");

        // Snapshot taken before a buy that cannot be paid. It must match afterward, showing
        // nothing was saved.
        string save = PlayerPrefs.GetString("SAVE_GAME_DATA");
        Click(Card("FIGHTER_11").BTN_UNLOCK.gameObject);
        Commands.Run("tap YesNoDialog.OnYes");
        Assert.Contains("msg: You don't have enough resources to unlock!!", Commands.Show());
        Assert.False(Data.IsUnlockCharacter("FIGHTER_11"));
        Assert.True(Card("FIGHTER_11").BTN_UNLOCK.gameObject.activeSelf);
        Assert.Equal(save, PlayerPrefs.GetString("SAVE_GAME_DATA"));
        Commands.Run("tap MessageDialog.OnBack");

        // The seasonal gift claimed over the built cards refreshes them; its fighter has no card.
        DialogManager.Show(DialogIndex.NoelGiftDialog);
        Tap("NoelGiftDialog.OnClaim");
        Assert.True(Card("FIGHTER_7").OBJ_UNLOCKED.activeSelf);
        Assert.Empty(errors);
    }

    [Fact]
    public void AdFightersCountWatchedVideosAndAComingSoonFighterOnlyShowsItsLabel()
    {
        BootToMenu();
        var records = ConfigDataManager.configFighter.records;
        // Inserted before the last record so that it gets a card among the others.
        records.Insert(records.Count - 1, new ConfigFighterRecord { name = "SOON", display_name = "SOON", skin_name = "FIGHTER_1", image = "SOON", level_data = "FIGHTER_1", unlock_price = 1, price_type = CurrencyType.COMMING_SOON });
        Tap("MenuView.OnShop");
        ShopItem frieza = Card("FRIEZA");
        Assert.Equal("View 0/3 Ads\nto unlock", frieza.VIEWADS.text);

        // Each click counts one watched video. The third click unlocks the fighter, and the total
        // reaches 3.
        Click(frieza.BTN_UNLOCK.gameObject);
        Click(frieza.BTN_UNLOCK.gameObject);
        Assert.Equal("View 2/3 Ads\nto unlock", frieza.VIEWADS.text);
        Assert.False(Data.IsUnlockCharacter("FRIEZA"));
        Click(frieza.BTN_UNLOCK.gameObject);
        Assert.True(Data.IsUnlockCharacter("FRIEZA"));
        Assert.True(frieza.OBJ_UNLOCKED.activeSelf);
        Assert.Contains("msg: You have unlocked a new warrior!!", Commands.Show());
        Assert.Equal(3, Data.saveData.totalAdsWatched);

        // A fighter priced in total videos opens the achievement count instead.
        Click(Card("FIGHTER_13").BTN_UNLOCK.gameObject);
        Assert.Contains("CurrentAdsWatched: 3/30", Commands.Show());

        ShopItem soon = Card("SOON");
        // A coming-soon card hides both its unlock and store buttons and shows only its label.
        Assert.False(soon.BTN_UNLOCK.gameObject.activeSelf);
        Assert.False(soon.OBJ_GOTOSTORE.activeSelf);
        Assert.Equal("COMMING SOON!", soon.OBJ_UNLOCKED.GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void InAppFightersAndPacksOpenTheirDialogsAndAnUnpaidPurchaseGrantsNothing()
    {
        BootToMenu();
        Tap("MenuView.OnShop");
        // Both save strings are joined, so a change to either one fails the final comparison.
        string save = PlayerPrefs.GetString("SAVE_GAME_DATA") + PlayerPrefs.GetString("game_data");
        int owned = Data.GetNumUnlockedCharacter();

        Click(Card("Ultra Instinct Goku").OBJ_GOTOSTORE);
        ShowIAPCharacterDialog character = (ShowIAPCharacterDialog)DialogManager.CurrentDialog();
        // Purchases are unpaid here, so buying closes the dialog and grants nothing.
        character.BuyButton.onClick.Invoke();
        Assert.Null(DialogManager.CurrentDialog());

        Click(Card("Boss2").OBJ_GOTOSTORE);
        ((ShowIAPCharacterDialog)DialogManager.CurrentDialog()).SalePackButton.onClick.Invoke();
        Assert.Equal(DialogIndex.BuyFighterPack3Dialog, DialogManager.CurrentDialog().dialogID);
        Commands.Run("tap BuyFighterPackDialog.OnBuyIAPPack");

        Click(Card("Boss4").OBJ_GOTOSTORE);
        Assert.Equal(DialogIndex.BuyFighterPack2Dialog, DialogManager.CurrentDialog().dialogID);
        Commands.Run("tap BuyFighterPackDialog.OnBuyIAPPack");
        Assert.Null(DialogManager.CurrentDialog());

        Assert.Equal(owned, Data.GetNumUnlockedCharacter());
        Assert.Empty(Bought.BoughtIAPPacks);
        Assert.Equal(save, PlayerPrefs.GetString("SAVE_GAME_DATA") + PlayerPrefs.GetString("game_data"));

        // The starter row counts down its day and, like an in-app fighter in no pack, leads to the store.
        Assert.NotNull(Card("VEGETA").GetComponent<StarterPackCooldown>());
        Click(Card("GOKU_SSJ3").OBJ_GOTOSTORE);
        Assert.Contains("view: IAPShopView", Commands.Show());
    }

    [Fact]
    public void TheCurrencyShopExchangesDiamondsPaysVideosAndOffersTheStarterPackForADay()
    {
        BootToMenu();
        Data.AddDiamond(50);
        Tap("MenuView.OnShop");
        Tap("ShopView.OnIAP");
        Assert.Contains("LBL_DIAMOND: 50", Commands.Show());

        // The exchange turns 40 of the 50 diamonds into 100 zeni. Repeating it with 10 left fails
        // and leaves both counts as they were.
        Commands.Run("tap IAPShopView.OnBuyZeni0");
        Assert.Equal(10, Data.diamond);
        Assert.Equal(100, Data.zeni);
        Assert.Contains("LBL_ZENIE: 100", Commands.Show());
        Assert.Contains("LBL_ZENI: x100", Commands.Show());
        Commands.Run("tap BuyZeniDialog.OnOK");
        Commands.Run("tap IAPShopView.OnBuyZeni0");
        Assert.Contains("msg: You don't have enough resources to buy!!", Commands.Show());
        Assert.Equal(10, Data.diamond);
        Assert.Equal(100, Data.zeni);
        Commands.Run("tap MessageDialog.OnBack");

        Commands.Run("tap IAPShopView.OnWatchAdsBuyZenie");
        ((MessageWithOptionDialog)DialogManager.CurrentDialog()).optionButton.onClick.Invoke();
        Assert.Equal(120, Data.zeni);
        Assert.Contains("LBL_ZENI: x20", Commands.Show());
        Commands.Run("tap BuyZeniDialog.OnOK");

        Assert.Contains("CooldownText: 23:5", Commands.Show());
        // A purchase time over a day old hides the starter pack row; resetting the time to now
        // brings it back.
        Data.saveData.starterPackTime = DateTime.Now.AddHours(-25);
        ViewManager.RefreshView();
        Assert.DoesNotContain("STARTER PACK", Commands.Show());
        Data.saveData.starterPackTime = DateTime.Now;
        ViewManager.RefreshView();
        Assert.Contains("STARTER PACK", Commands.Show());

        // Turned off again in finally so that later tests get unpaid purchases.
        AppStore.PayPurchases(true);
        try
        {
            // Pack 6 is the starter pack. It unlocks two fighters and removes its own row.
            Commands.Run("tap IAPShopView.OnBuyIAPPack 6");
            Assert.Contains("msg: Starter Pack 1 purchase success", Commands.Show());
            Assert.True(Data.IsUnlockCharacter("VEGETA") && Data.IsUnlockCharacter("GOKU_SSJ3"));
            Assert.DoesNotContain("STARTER PACK", Commands.Show());
            Commands.Run("tap MessageDialog.OnBack");

            Assert.Contains("REMOVE ADS", Commands.Show());
            // Pack 20 removes ads and its row. The all-fighters row stays listed.
            Commands.Run("tap IAPShopView.OnBuyIAPPack 20");
            Assert.True(SingletonMono<AdsManager>.I.IsBoughtRemoveAds());
            Assert.DoesNotContain("REMOVE ADS", Commands.Show());
            Assert.Contains("ALL FIGHTERS PACK", Commands.Show());
        }
        finally
        {
            AppStore.PayPurchases(false);
        }
    }

    [Fact]
    public void TheMenuOpensAndClosesItsPackAndPromoDialogs()
    {
        PlayerPrefs.SetString("dailyreward", "{\"LastClaimDay\":" + DateTime.UtcNow.DayOfYear + ",\"ClaimedDay\":1}");
        BootToMenu();
        string[] packs = { "fighter_pack.1", "fighter_pack.2", "fighter_pack.3", "fighter_pack.4", "fighter_pack.5", "fighter_pack.6", "noel_fighter_pack", "fighter_pack.8", "fighter_pack.50", "fighter_pack.all" };
        for (int i = 0; i < packs.Length; i++)
        {
            Commands.Run("tap MenuView.OnFighterPack " + i);
            BaseDialog dialog = DialogManager.CurrentDialog();
            // The festive pack uses its own dialog type, so the pack index is read from whichever
            // type opened.
            int pack = dialog is NoelPackDialog noel ? noel.PackIndex : ((BuyFighterPackDialog)dialog).PackIndex;
            Assert.Equal("com.dragon." + packs[i], ShopManager.AGamePack[pack]);
            Commands.Run("tap " + dialog.GetType().Name + ".OnOK");
            Assert.Null(DialogManager.CurrentDialog());
        }
        for (int i = 0; i < 4; i++)
        {
            // The new-pack entries 0 to 3 open the same packs as the first four entries.
            Commands.Run("tap MenuView.OnNewFighterPack " + i);
            Assert.Equal("com.dragon." + packs[i], ShopManager.AGamePack[((BuyFighterPackDialog)DialogManager.CurrentDialog()).PackIndex]);
            Commands.Run("tap BuyFighterPackDialog.OnOK");
        }
        Commands.Run("tap MenuView.OnStarterPack");
        Assert.Contains("dialog: BuyStarterPackDialog", Commands.Show());
        Commands.Run("tap BuyStarterPackDialog.OnOK");
        Commands.Run("tap MenuView.ShowPremium");
        Assert.Contains("dialog: PremiumVersionDialog", Commands.Show());
        Commands.Run("tap PremiumVersionDialog.OnBuyIAPPack");
        Assert.Matches("^market://details\\?id=.+", Application.LastOpenedURL);
        Commands.Run("tap MenuView.OnRemoveAds");
        // Purchases are unpaid, so remove-ads stays unbought and no dialog stays open.
        Assert.False(SingletonMono<AdsManager>.I.IsBoughtRemoveAds());
        Assert.Null(DialogManager.CurrentDialog());

        // After a match the menu offers one unbought pack, a second later; none once all are bought.
        SingletonMono<GameManager>.I.HavePlayGame = true;
        ViewManager.BackEmptyWithView(ViewIndex.MenuView);
        EngineLoop.Run(1.5f);
        Assert.Contains(DialogManager.CurrentDialog().dialogID, new[] { DialogIndex.BuyStarterPackDialog, DialogIndex.BuyFighterPack1Dialog, DialogIndex.BuyFighterPack2Dialog, DialogIndex.BuyFighterPack3Dialog, DialogIndex.BuyFighterPack5Dialog, DialogIndex.BuyFighterPack50Dialog, DialogIndex.BuyFighterPackAllDialog });
        DialogManager.Hide();
        Singleton<GameDataManager>.I.BuyIAPPack(ShopManager.AGame_FighterPack_All, 10);
        ViewManager.BackEmptyWithView(ViewIndex.MenuView);
        EngineLoop.Run(1.5f);
        Assert.Null(DialogManager.CurrentDialog());
    }

    [Fact]
    public void APaidPurchaseGrantsItsPackAndCountsTheSpend()
    {
        BootToMenu();
        ShopManager shop = SingletonMono<ShopManager>.I;
        AppStore.PayPurchases(true);
        try
        {
            // Pack 0 adds 150 diamonds and pack 1 adds 100.
            shop.BuyAGamePack(0);
            Assert.Equal(150, Data.diamond);
            Assert.Contains("LBL_DIAMOND: x150", Commands.Show());
            DialogManager.Hide();
            shop.BuyAGamePack(0);
            DialogManager.Hide();
            int diamonds = Data.diamond;
            shop.BuyAGamePack(1);
            Assert.Equal(diamonds + 100, Data.diamond);
            DialogManager.Hide();

            // A repeat of an owned pack counts its spend but is listed once and not saved.
            Assert.Equal(3, Bought.IAPCount);
            Assert.Equal(3, Bought.TotalIAPSpent);
            // Pack 0 was bought twice but is listed once.
            Assert.Single(Bought.BoughtIAPPacks, ShopManager.AGame_DiamondPack_1);
            Assert.Contains("\"IAPCount\":3", PlayerPrefs.GetString("game_data"));
            // This fourth purchase raises the count in memory, but the saved string still reads 3.
            shop.BuyAGamePack(0);
            DialogManager.Hide();
            Assert.Equal(4, Bought.IAPCount);
            Assert.Contains("\"IAPCount\":3", PlayerPrefs.GetString("game_data"));

            // A fighter from the pack is owned beforehand. Each pack fighter then appears exactly
            // once, so owned ones are not added twice.
            Data.saveData.UnlockNewCharacter("Boss8");
            shop.BuyAGamePack(12);
            Assert.Contains("msg: Fighter Ultral Instinct Pack purchase success", Commands.Show());
            Assert.All(ShopManager.Pack1_Fighters, f => Assert.Single(Data.saveData.unlockCharacter, f));
            // 9 is the earlier 3 plus what the repeat at 991 and pack 12 added.
            Assert.Equal(9, Bought.TotalIAPSpent);
            DialogManager.Hide();

            shop.BuyAGamePack(23);
            Assert.True(Data.IsUnlockCharacter("Boss1"));
            Assert.Contains("msg: Fighter Brocky purchase success", Commands.Show());
            DialogManager.Hide();

            // The last pack has no listed price: it counts but adds nothing to the spend.
            shop.BuyAGamePack(28);
            // Pack 28 adds nothing, so pack 23 accounts for the step from 9 to 10.
            Assert.Equal(10, Bought.TotalIAPSpent);
            Assert.Contains(ShopManager.AGame_FighterPack_8, Bought.BoughtIAPPacks);
        }
        finally
        {
            AppStore.PayPurchases(false);
        }
    }
}
