/*
 * Maps store product IDs to in-game rewards and drives their purchase. BuyAGamePack or
 * BuyPackAlternate turns a position in AGamePack into a product ID, logs a CLICK_IAP event and
 * asks IAPManager to buy it, with OnPurchaseCompleted as the callback. On success, that callback
 * reports the ID and its price from AGamePackPrice to GameDataManager, then grants the reward
 * chosen by the ID through DataManager's save data. It shows a dialog for most packs, then saves
 * and refreshes the views. AGamePack and AGamePackPrice are matched by position, and the fighter
 * name arrays list which characters each pack unlocks.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using RalraLia.IAP;

public class ShopManager : SingletonMono<ShopManager>
{
	private const string PublicKey = "YOUR_STORE_PUBLIC_KEY";
	public const string AGame_DiamondPack_1 = "com.dragon.tinydiamond";
	public const string AGame_DiamondPack_2 = "com.dragon.littlediamond";
	public const string AGame_DiamondPack_3 = "com.dragon.mediumdiamond";
	public const string AGame_DiamondPack_4 = "com.dragon.bigdiamond";
	public const string AGame_DiamondPack_5 = "com.dragon.superbigdiamond";
	public const string AGame_DiamondPack_6 = "com.dragon.hugediamond";
	public const string AGame_StarterPack_1 = "com.dragon.starterpack";
	public const string AGame_BuffGoldPack = "com.dragon.goldbuff";
	public const string AGame_ComboPack_1 = "com.dragon.combo5.5";
	public const string AGame_ComboPack_2 = "com.dragon.combo10.7";
	public const string AGame_PoorComboPack_1 = "com.dragon.combo1.5";
	public const string AGame_PoorComboPack_2 = "com.dragon.combo1.7";
	public const string AGame_FighterPack_1 = "com.dragon.fighter_pack.1";
	public const string AGame_FighterPack_2 = "com.dragon.fighter_pack.2";
	public const string AGame_FighterPack_3 = "com.dragon.fighter_pack.3";
	public const string AGame_FighterPack_4 = "com.dragon.fighter_pack.4";
	public const string AGame_FighterPack_50 = "com.dragon.fighter_pack.50";
	public const string AGame_FighterPack_All = "com.dragon.fighter_pack.all";
	public const string AGame_NoelPack = "com.dragon.noel_fighter_pack";
	public const string AGame_Unlock_Booster = "com.dragon.booster";
	public const string AGame_RemoveAds = "com.dragon.removeads";
	public const string AGame_Character_GokuUI = "com.dragon.gokuui";
	public const string AGame_Character_VegetaUI = "com.dragon.vegetaui";
	public const string AGame_Character_Broly = "com.dragon.broly";
	public const string AGame_Character_GokuSSJ4 = "com.dragon.gokussj4";
	public const string AGame_FighterPack_5 = "com.dragon.fighter_pack.5";
	public const string AGame_FighterPack_6 = "com.dragon.fighter_pack.6";
	public const string AGame_FighterPack_7 = "com.dragon.fighter_pack.7";
	public const string AGame_FighterPack_8 = "com.dragon.fighter_pack.8";
	/// <summary>
	/// Order matters: a packIndex passed to BuyAGamePack or BuyPackAlternate is a position in this
	/// array, and the same position is read from AGamePackPrice when the purchase completes.
	/// </summary>
	public static readonly string[] AGamePack = new string[]
	{
		AGame_DiamondPack_1,
		AGame_DiamondPack_2,
		AGame_DiamondPack_3,
		AGame_DiamondPack_4,
		AGame_DiamondPack_5,
		AGame_DiamondPack_6,
		AGame_StarterPack_1,
		AGame_BuffGoldPack,
		AGame_ComboPack_1,
		AGame_ComboPack_2,
		AGame_PoorComboPack_1,
		AGame_PoorComboPack_2,
		AGame_FighterPack_1,
		AGame_FighterPack_2,
		AGame_FighterPack_3,
		AGame_FighterPack_4,
		AGame_FighterPack_50,
		AGame_FighterPack_All,
		AGame_NoelPack,
		AGame_Unlock_Booster,
		AGame_RemoveAds,
		AGame_Character_GokuUI,
		AGame_Character_VegetaUI,
		AGame_Character_Broly,
		AGame_Character_GokuSSJ4,
		AGame_FighterPack_5,
		AGame_FighterPack_6,
		AGame_FighterPack_7,
		AGame_FighterPack_8,
	};
	/// <summary>
	/// Read by the position of the bought ID in AGamePack, and a position at or past this array's
	/// end yields a price of 0 in OnPurchaseCompleted. For example, AGame_FighterPack_1 sits at
	/// position 12 and is reported with 5.
	/// </summary>
	public static readonly int[] AGamePackPrice = new int[]
	{
		1,
		1,
		1,
		1,
		1,
		1,
		1,
		1,
		1,
		1,
		1,
		5,
		5,
		5,
		5,
		5,
		10,
		2,
		2,
		3,
		1, //AGame_RemoveAds
		1, //AGame_Character_GokuUI
		1, //AGame_Character_VegetaUI
		1, //AGame_Character_Broly
		2,
		2,
		2,
		2,
	};
	
	/// <summary>
	/// Read by fixed positions 0 to 3 in the four single-character cases of OnPurchaseCompleted, so
	/// reordering this array changes which name each of those IDs unlocks.
	/// </summary>
	public static string[] sCharacterBuyList = new string[]
	{
		"Ultra Instinct Goku",
		"Ultra Instinct Vegeta",
		"Boss1",
		"Boss2",
	};

	public static DialogIndex[] sCharacterPackList = new DialogIndex[]
	{
		DialogIndex.BuyFighterPack1Dialog,
		DialogIndex.BuyFighterPack1Dialog,
		DialogIndex.BuyFighterPack3Dialog,
		DialogIndex.BuyFighterPack3Dialog,
	};

	/// <summary>
	/// Each fighter array is walked in OnPurchaseCompleted. Each loop asks IsUnlockCharacter first
	/// and calls UnlockNewCharacter only for names it reports as locked, so names shared between
	/// arrays (all of Pack4's names are also in Pack50) are handled the same way.
	/// </summary>
	public static readonly string[] PackNoel_Fighters = new string[]
	{
		"Boss13",
		"Boss14",
		"Boss16",
		"Boss17",
	};

	public static readonly string[] Pack1_Fighters = new string[]
	{
		"Ultra Instinct Vegeta",
		"Ultra Instinct Goku",
		"Boss8",
		"Boss7"
	};

	public static readonly string[] Pack2_Fighters = new string[]
	{
		"Oozaru Cumber",
		"FU",
		"Boss4",
		"Boss5"
	};

	public static readonly string[] Pack3_Fighters = new string[]
	{
		"Boss1",
		"Boss2",
		"Boss3",
		"Boss9"
	};

	public static readonly string[] Pack4_Fighters = new string[]
	{
		"GOKU BLUE",
		"ULTRA JIREN",
		"NEW SAIYAN",
		"GOD BLACK GOKU",
	};

	public static readonly string[] Pack5_Fighters = new string[]
	{
		"Cell",
		"Mabuu",
		"Trunk",
		"Beruss",
		"Picolo"
	};

	public static readonly string[] Pack50_Fighters = new string[]
	{
		"ZAMASU",
		"ANDROID 17",
		"TOPU 4",
		"TOPU 9",
		"TOPU 1",
		"HIT",
		"JIREN",
		"CHAMPA U6",
		"ZENO",
		"NEW SAIYAN",
		"ULTRA JIREN",
		"GOKU BLUE",
		"GOD BLACK GOKU",
	};

	/// <summary>
	/// Holds every name of Pack1, Pack2, Pack3 and Pack50 plus the two names the Starter Pack
	/// unlocks, but none from Pack5 or PackNoel.
	/// </summary>
	public static readonly string[] PackAll_Fighters = new string[]
	{
		"ZAMASU",
		"ANDROID 17",
		"TOPU 4",
		"TOPU 9",
		"TOPU 1",
		"HIT",
		"JIREN",
		"CHAMPA U6",
		"ZENO",
		"NEW SAIYAN",
		"ULTRA JIREN",
		"GOKU BLUE",
		"GOD BLACK GOKU",
		"Boss1",
		"Boss2",
		"Boss3",
		"Boss4",
		"Boss5",
		"Boss7",
		"Boss8",
		"Boss9",
		"Oozaru Cumber",
		"FU",
		"Ultra Instinct Vegeta",
		"Ultra Instinct Goku",
		"VEGETA",
		"GOKU_SSJ3",
	};

	/// <summary>
	/// packIndex must be a valid AGamePack position; otherwise the array read throws
	/// IndexOutOfRangeException before any tracking or purchase starts. The click is tracked before
	/// the purchase request, so it is logged even when the purchase later fails.
	/// </summary>
	public void BuyAGamePack(int packIndex)
	{
		string packageID = ShopManager.AGamePack[packIndex];
		this.TrackClickBuy(packageID);
		IAPManager.I.PurchaseItem(packageID, new IAPManager.CallbackDelegate(this.OnPurchaseCompleted));
	}

	/// <summary>
	/// Called by IAPManager with the outcome and the product ID. A failed purchase returns at once,
	/// with no price report, reward, save or refresh.
	/// </summary>
	private void OnPurchaseCompleted(bool success, string purchasedPackageID)
	{
		string packageID = purchasedPackageID;
		if (!success)
		{
			return;
		}
		// FindIndex gives -1 for an ID not in AGamePack, and the range check then passes a price
		// of 0 instead of reading outside AGamePackPrice.
		var index = Array.FindIndex(ShopManager.AGamePack, x => x == packageID);
		// Read before BuyIAPPack runs, so the bonus decision uses the value from before this
		// purchase is reported.
		bool hasFirstPurchaseBonus = DataManager.I.hasFirstPurchaseBonus;
		GameDataManager.I.BuyIAPPack(packageID, index >= 0 && index < ShopManager.AGamePackPrice.Length ? ShopManager.AGamePackPrice[index] : 0);
		switch (packageID)
		{
		case AGame_DiamondPack_1:
		case AGame_DiamondPack_2:
		case AGame_DiamondPack_3:
		case AGame_DiamondPack_4:
		case AGame_DiamondPack_5:
		case AGame_DiamondPack_6:
			// All six diamond IDs credit the same amount: 100, or 150 when the first-purchase
			// bonus applies (100 + 100 / 2). The dialog shows the credited amount.
			int diamond = 100;
			if (hasFirstPurchaseBonus)
				diamond += diamond / 2;
			DataManager.I.saveData.diamond += diamond;
			var bp = new BuyDiamondDialogParams();
			bp.diamond = diamond;
			DialogManager.Show(DialogIndex.BuyDiamondDialog, bp);
			break;
		case AGame_StarterPack_1:
			// Each unlock is guarded by IsUnlockCharacter, so a character already reported as
			// unlocked is left as it is.
			if (!DataManager.I.IsUnlockCharacter("VEGETA"))
			{
				DataManager.I.saveData.UnlockNewCharacter("VEGETA");
			}
			if (!DataManager.I.IsUnlockCharacter("GOKU_SSJ3"))
			{
				DataManager.I.saveData.UnlockNewCharacter("GOKU_SSJ3");
			}
			var mp = new MessageDialogParams();
			mp.msg = "Starter Pack 1 purchase success";
			DialogManager.Show(DialogIndex.MessageDialog, mp);
			break;
		case AGame_BuffGoldPack:
			DataManager.I.saveData.buffgold = true;
			var mp1 = new MessageDialogParams();
			mp1.msg = "Buff Win Gold purchase success";
			DialogManager.Show(DialogIndex.MessageDialog, mp1);
			break;
		case AGame_FighterPack_1:
			for (int i = 0; i < Pack1_Fighters.Length; i++)
			{
				if (!DataManager.I.IsUnlockCharacter(Pack1_Fighters[i]))
				{
					DataManager.I.saveData.UnlockNewCharacter(Pack1_Fighters[i]);
				}
			}
			var mp2 = new MessageDialogParams();
			mp2.msg = "Fighter Ultral Instinct Pack purchase success";
			DialogManager.Show(DialogIndex.MessageDialog, mp2);
			break;
		case AGame_FighterPack_2:
			for (int i = 0; i < Pack2_Fighters.Length; i++)
			{
				if (!DataManager.I.IsUnlockCharacter(Pack2_Fighters[i]))
				{
					DataManager.I.saveData.UnlockNewCharacter(Pack2_Fighters[i]);
				}
			}
			var mp3 = new MessageDialogParams();
			mp3.msg = "Fighter Xeno Pack purchase success";
			DialogManager.Show(DialogIndex.MessageDialog, mp3);
			break;
		case AGame_FighterPack_3:
			for (int i = 0; i < Pack3_Fighters.Length; i++)
			{
				if (!DataManager.I.IsUnlockCharacter(Pack3_Fighters[i]))
				{
					DataManager.I.saveData.UnlockNewCharacter(Pack3_Fighters[i]);
				}
			}
			var mp4 = new MessageDialogParams();
			mp4.msg = "Fighter Abe SSJ Pack purchase success";
			DialogManager.Show(DialogIndex.MessageDialog, mp4);
			break;
		case AGame_FighterPack_4:
			for (int i = 0; i < Pack4_Fighters.Length; i++)
			{
				if (!DataManager.I.IsUnlockCharacter(Pack4_Fighters[i]))
				{
					DataManager.I.saveData.UnlockNewCharacter(Pack4_Fighters[i]);
				}
			}
			var mp5 = new MessageDialogParams();
			mp5.msg = "Fighter Super God Pack purchase success";
			DialogManager.Show(DialogIndex.MessageDialog, mp5);
			break;
		case AGame_FighterPack_5:
			for (int i = 0; i < Pack5_Fighters.Length; i++)
			{
				if (!DataManager.I.IsUnlockCharacter(Pack5_Fighters[i]))
				{
					DataManager.I.saveData.UnlockNewCharacter(Pack5_Fighters[i]);
				}
			}
			var mp6 = new MessageDialogParams();
			mp6.msg = "Fighter Old God Pack purchase success";
			DialogManager.Show(DialogIndex.MessageDialog, mp6);
			break;
		case AGame_FighterPack_50:
			for (int i = 0; i < Pack50_Fighters.Length; i++)
			{
				if (!DataManager.I.IsUnlockCharacter(Pack50_Fighters[i]))
				{
					DataManager.I.saveData.UnlockNewCharacter(Pack50_Fighters[i]);
				}
			}
			var mp7 = new MessageDialogParams();
			mp7.msg = "Special Fighter Pack purchase success";
			DialogManager.Show(DialogIndex.MessageDialog, mp7);
			break;
		case AGame_FighterPack_All:
			for (int i = 0; i < PackAll_Fighters.Length; i++)
			{
				if (!DataManager.I.IsUnlockCharacter(PackAll_Fighters[i]))
				{
					DataManager.I.saveData.UnlockNewCharacter(PackAll_Fighters[i]);
				}
			}
			var mp8 = new MessageDialogParams();
			mp8.msg = "All Fighter Pack purchase success";
			DialogManager.Show(DialogIndex.MessageDialog, mp8);
			break;
		case AGame_NoelPack:
			for (int i = 0; i < PackNoel_Fighters.Length; i++)
			{
				if (!DataManager.I.IsUnlockCharacter(PackNoel_Fighters[i]))
				{
					DataManager.I.saveData.UnlockNewCharacter(PackNoel_Fighters[i]);
				}
			}
			var mp9 = new MessageDialogParams();
			mp9.msg = "Noel Pack purchase success";
			DialogManager.Show(DialogIndex.MessageDialog, mp9);
			break;
		// There is no case-specific reward here; only the shared BuyIAPPack report, save and
		// refresh apply. Product IDs with no case at all, such as the combo packs and fighter
		// packs 6 to 8, get the same treatment.
		case AGame_Unlock_Booster:
			break;
		case AGame_Character_GokuUI:
			// These four cases unlock by position in sCharacterBuyList. Unlike the pack cases,
			// they call UnlockNewCharacter without an IsUnlockCharacter check.
			DataManager.I.saveData.UnlockNewCharacter(sCharacterBuyList[0]);
			var mp10 = new MessageDialogParams();
			mp10.msg = "Fighter Gosu purchase success";
			DialogManager.Show(DialogIndex.MessageDialog, mp10);
			break;
		case AGame_Character_VegetaUI:
			DataManager.I.saveData.UnlockNewCharacter(sCharacterBuyList[1]);
			var mp11 = new MessageDialogParams();
			mp11.msg = "Fighter Vegita purchase success";
			DialogManager.Show(DialogIndex.MessageDialog, mp11);
			break;
		case AGame_Character_Broly:
			DataManager.I.saveData.UnlockNewCharacter(sCharacterBuyList[2]);
			var mp12 = new MessageDialogParams();
			mp12.msg = "Fighter Brocky purchase success";
			DialogManager.Show(DialogIndex.MessageDialog, mp12);
			break;
		case AGame_Character_GokuSSJ4:
			DataManager.I.saveData.UnlockNewCharacter(sCharacterBuyList[3]);
			var mp13 = new MessageDialogParams();
			mp13.msg = "Fighter Gosu SSJ purchase success";
			DialogManager.Show(DialogIndex.MessageDialog, mp13);
			break;
		// Hides the current banner, and no dialog is shown for this ID.
		case AGame_RemoveAds:
			AdsManager.I.HideBanner();
			break;
		}
		// Runs for every successful purchase, whichever case matched, so the save data changed
		// above is saved and the views redraw with the new diamond total or unlocks.
		SingletonMono<DataManager>.I.SaveGameData();
		ViewManager.RefreshView();
	}

	public void TrackClickBuy(string packageID)
	{
		var parms = new Dictionary<string, object>();
		parms["Package"] = packageID;
		// The trial promo flag wins over the main menu flag: with TRIAL_PROMO true, the source is
		// TRIAL even when MAINMENU_ACTIVE is also true, and with both false it is OTHER.
		parms["From"] = RewardView.TRIAL_PROMO ? "TRIAL" : (MenuView.MAINMENU_ACTIVE ? "MAINMENU" : "OTHER");
		TrackingManager.I.TrackEvent("CLICK_IAP", parms);
	}

	/// <summary>
	/// Same steps as BuyAGamePack, including the tracking and the completion callback.
	/// </summary>
	public void BuyPackAlternate(int packIndex)
	{
		string packageID = ShopManager.AGamePack[packIndex];
		this.TrackClickBuy(packageID);
		IAPManager.I.PurchaseItem(packageID, new IAPManager.CallbackDelegate(this.OnPurchaseCompleted));
	}

	/// <summary>
	/// Builds and sends the same CLICK_IAP event as TrackClickBuy.
	/// </summary>
	public void TrackIapClick(string packageID)
	{
		var parms = new Dictionary<string, object>();
		parms["Package"] = packageID;
		parms["From"] = RewardView.TRIAL_PROMO ? "TRIAL" : (MenuView.MAINMENU_ACTIVE ? "MAINMENU" : "OTHER");
		TrackingManager.I.TrackEvent("CLICK_IAP", parms);
	}
}
