/*
 * Holds the player's save data as a GameSaveData object stored as JSON in PlayerPrefs, and keeps
 * the audio and vibration toggles as separate PlayerPrefs keys. Init loads or creates the save,
 * then calls back. Currency, unlock, daily task and ad methods change saveData and most of them
 * save it again at once. CheckResetNewDay drives the daily reset through ResetDailyTask.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

public class DataManager : global::SingletonMono<DataManager>
{
	public bool firstLaunch;

	public GameSaveData saveData;

	/// <summary>
	/// The toggles are stored as 1 or 0. The default of 1 means they are on when the key has never
	/// been written.
	/// </summary>
	public bool isVibrateOn
	{
		get
		{
			return PlayerPrefs.GetInt("VibrateOn", 1) == 1;
		}
		set
		{
			int value2 = value ? 1 : 0;
			PlayerPrefs.SetInt("VibrateOn", value2);
		}
	}

	public bool isSoundOn
	{
		get
		{
			return PlayerPrefs.GetInt("SoundOn", 1) == 1;
		}
		set
		{
			int value2 = value ? 1 : 0;
			PlayerPrefs.SetInt("SoundOn", value2);
		}
	}

	public bool isMusicOn
	{
		get
		{
			return PlayerPrefs.GetInt("MusicOn", 1) == 1;
		}
		set
		{
			int value2 = value ? 1 : 0;
			PlayerPrefs.SetInt("MusicOn", value2);
		}
	}

	public int zeni => saveData.zeni;

	public int diamond => saveData.diamond;

	/// <summary>
	/// True unless some pack in ShopManager.AGamePack was bought.
	/// </summary>
	public bool hasFirstPurchaseBonus
	{
		get
		{
			for (int i = 0; i < ShopManager.AGamePack.Length; i++)
			{
				if (Singleton<GameDataManager>.I.IsBoughtIAPPack(ShopManager.AGamePack[i]))
				{
					return false;
				}
			}
			return true;
		}
	}

	public void Init(Action _callback)
	{
		LoadGameData();
		_callback?.Invoke();
	}

	/// <summary>
	/// A saved string of 10 characters or fewer counts as no save, so fresh data is built and
	/// firstLaunch is set.
	/// </summary>
	private void LoadGameData()
	{
		string text = PlayerPrefs.GetString("SAVE_GAME_DATA", string.Empty);
		if (text != null && text.Length > 10)
		{
			saveData = JsonConvert.DeserializeObject<GameSaveData>(text, new JsonSerializerSettings
			{
				TypeNameHandling = TypeNameHandling.None
			});
			// Rebuilds a zero lifetime ad count from the two per-fighter counters; for example, 3
			// and 2 give 5.
			if (saveData.totalAdsWatched == 0)
			{
				saveData.totalAdsWatched = saveData.friezaAdsWatched + saveData.futureAdsWatched;
			}
		}
		else
		{
			saveData = new GameSaveData();
			saveData.InitData();
			firstLaunch = true;
		}
	}

	/// <summary>
	/// The newday flag only clears refreshDailyTaskReward. Every other field is always reset, and
	/// lastLogin is set to now, so CheckResetNewDay will not fire again on the same day.
	/// </summary>
	public void ResetDailyTask(bool newday)
	{
		if (newday)
		{
			saveData.refreshDailyTaskReward = false;
		}
		saveData.doubleDailyTaskReward = false;
		saveData.rewardVideoView = 0;
		saveData.dailyTask = new Dictionary<int, DailyTaskData>();
		saveData.lastLogin = DateTimeHelper.GetTimeNow();
	}

	/// <summary>
	/// Uses the same length threshold as LoadGameData, so a string short enough to be ignored on
	/// load is never written.
	/// </summary>
	public void SaveGameData()
	{
		string text = JsonConvert.SerializeObject(saveData);
		if (text != null && text.Length > 10)
		{
			PlayerPrefs.SetString("SAVE_GAME_DATA", text);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Subtracts and saves with no balance check, so the caller must make sure the balance is
	/// enough.
	/// </summary>
	public void SpendZeni(int zeni)
	{
		saveData.zeni -= zeni;
		SaveGameData();
	}

	public void AddZeni(int zeni)
	{
		saveData.zeni += zeni;
		SaveGameData();
	}

	public void SpendDiamond(int diamond)
	{
		saveData.diamond -= diamond;
		SaveGameData();
	}

	public void AddDiamond(int diamond)
	{
		saveData.diamond += diamond;
		SaveGameData();
	}

	/// <summary>
	/// A currency other than DIAMOND or ZENI deducts nothing, but the character is still unlocked
	/// and saved.
	/// </summary>
	public void UnlockNewCharacter(CurrencyType type, int price, string name)
	{
		global::SingletonMono<TrackingManager>.I.TrackEvent("UNLOCK_FIGHTER", "Name", name);
		if (type == CurrencyType.DIAMOND)
		{
			saveData.diamond -= price;
		}
		else if (type == CurrencyType.ZENI)
		{
			saveData.zeni -= price;
		}
		saveData.UnlockNewCharacter(name);
		SaveGameData();
	}

	public int GetNumUnlockedCharacter()
	{
		return saveData.GetNumUnlockedCharacter();
	}

	/// <summary>
	/// Compares only the date part of lastLogin with today. With dailyDiamondRemain at 3, it drops
	/// to 2, 25 diamonds are added and the message reports 2 days.
	/// </summary>
	public void CheckResetNewDay()
	{
		if (saveData.lastLogin.Date != DateTime.Today)
		{
			ResetDailyTask(newday: true);
			if (saveData.dailyDiamondRemain > 0)
			{
				saveData.dailyDiamondRemain--;
				saveData.diamond += 25;
				DialogManager.Show(DialogIndex.MessageDialog, new MessageDialogParams
				{
					msg = $"You earned 25 diamond! Bonus remmains {saveData.dailyDiamondRemain} days!"
				});
			}
			saveData.playedDay++;
			SaveGameData();
		}
	}

	public void UnlockAds()
	{
		saveData.isUnlockAds = true;
		SaveGameData();
	}

	public void LockAds()
	{
		saveData.isUnlockAds = false;
		SaveGameData();
	}

	/// <summary>
	/// Adds an empty entry on first access, so the returned record is the one stored in the
	/// dictionary and can be changed in place.
	/// </summary>
	public DailyTaskData GetDailyMission(int taskID)
	{
		if (!saveData.dailyTask.ContainsKey(taskID))
		{
			DailyTaskData value = new DailyTaskData();
			saveData.dailyTask.Add(taskID, value);
		}
		return saveData.dailyTask[taskID];
	}

	/// <summary>
	/// Adds num to an existing count, or creates the entry starting at num.
	/// </summary>
	public void UpdateDailyMission(int taskID, int num)
	{
		if (saveData.dailyTask.ContainsKey(taskID))
		{
			saveData.dailyTask[taskID].number += num;
		}
		else
		{
			DailyTaskData dailyTaskData = new DailyTaskData();
			dailyTaskData.number = num;
			DailyTaskData value = dailyTaskData;
			saveData.dailyTask.Add(taskID, value);
		}
		SaveGameData();
	}

	public void ClaimedDailyMission(int taskID)
	{
		if (saveData.dailyTask.ContainsKey(taskID))
		{
			saveData.dailyTask[taskID].isClaimed = true;
		}
		else
		{
			DailyTaskData dailyTaskData = new DailyTaskData();
			dailyTaskData.isClaimed = true;
			DailyTaskData value = dailyTaskData;
			saveData.dailyTask.Add(taskID, value);
		}
		SaveGameData();
	}

	public void UpdateLoginReward(int day)
	{
		saveData.dayLogin = day;
		SaveGameData();
	}

	/// <summary>
	/// rewardVideoView is the per-day count cleared by ResetDailyTask, while totalAdsWatched is the
	/// lifetime count. The loop unlocks every ADS-priced fighter whose unlock_price is at or below
	/// the total; with a total of 5, fighters priced 3 and 5 both unlock. The flag makes sure the
	/// message is shown once per call.
	/// </summary>
	public void ViewRewaredAds()
	{
		saveData.rewardVideoView++;
		saveData.totalAdsWatched++;
		bool flag = false;
		foreach (ConfigFighterRecord record in ConfigDataManager.configFighter.records)
		{
			if (record.price_type == CurrencyType.ADS && 
				!IsUnlockCharacter(record.name) &&
				record.unlock_price <= saveData.totalAdsWatched)
			{
				saveData.UnlockNewCharacter(record.name);
				if (!flag)
				{
					MessageDialogParams messageDialogParams = new MessageDialogParams();
					messageDialogParams.msg = "You have unlocked a new warrior through view Ads!!";
					DialogManager.Show(DialogIndex.MessageDialog, messageDialogParams);
				}
				flag = true;
			}
		}
	}

	public bool IsUnlockCharacter(string name)
	{
		return saveData.unlockCharacter.Contains(name);
	}
}
