/*
 * Keeps per-player stats in one save object: bought pack ids, a daily trial allowance, a tutorial
 * flag, total spend, purchase count and ad count. It also builds analytics events from these
 * stats. SetData loads the JSON and merges purchased ids from DataManager into the list. It then
 * refills the trial allowance when the UTC day has changed. Each event payload shares the same
 * three fields: play days, a pay tier from GetPayType and the unlocked character count. The
 * purchase and ad methods change counters and call SaveGameManager.Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalraLia;
using UnityEngine;

public class GameDataManager : Singleton<GameDataManager>, ISaveData
{
    /// <summary>
    /// Marked Serializable so that JsonUtility can write and read its public fields.
    /// </summary>
    [Serializable]
    public class SaveData
    {
        public List<string> BoughtIAPPacks = new List<string>();
        public int TrialTimeRemain = 1;
        public bool ShowControlTutorial;

        /// <summary>
        /// Holds the UTC day of year seen at the last load; -1 forces the reset on the first load.
        /// </summary>
        public int LastPlayDay = -1;
        public int TotalIAPSpent = 0;
        public int PlayDay = 0;
        public int IAPCount = 0;
        public int AdsCount = 0;
    }

    SaveData m_SaveData;

    #region Save game

    /// <summary>
    /// Return the data to save game.
    /// </summary>
    public object GetData()
    {
        return m_SaveData;
    }

    public bool IsTrialAvailable()
    {
        return m_SaveData.TrialTimeRemain > 0;
    }
    
    /// <summary>
    /// Receive save data from save game.
    /// </summary>
    public void SetData(string data)
    {
        if (string.IsNullOrEmpty(data))
        {
            m_SaveData = new SaveData();
        }
        else
        {
            m_SaveData = JsonUtility.FromJson<SaveData>(data);
        }

        // Every key from DataManager's iapPurchased is added once; the integer values are ignored.
        // DataManager's saveData must already be loaded.
        Dictionary<string,int> iapPurchased = SingletonMono<DataManager>.I.saveData.iapPurchased;
        foreach (KeyValuePair<string,int> keyValuePair in iapPurchased)
        {
            if (m_SaveData.BoughtIAPPacks.Contains(keyValuePair.Key))
            {
                continue; 
            }
            
            m_SaveData.BoughtIAPPacks.Add(keyValuePair.Key);
        }

        
        // The allowance is set to exactly 1, not increased, so unused trials do not carry over.
        // For example, 3 on day 50 becomes 1 on day 51. A reload on the same day keeps 3.
        if (m_SaveData.LastPlayDay != DateTime.UtcNow.DayOfYear)
        {
            m_SaveData.LastPlayDay = DateTime.UtcNow.DayOfYear;
            m_SaveData.TrialTimeRemain = 1;
        }
       
     
    }

    public void GainTrial()
    {
        // Negative values are first clamped to 0, so a gain always leaves at least 1. For example,
        // -2 becomes 0 and then 1.
        this.m_SaveData.TrialTimeRemain = Mathf.Max(this.m_SaveData.TrialTimeRemain,0);
        this.m_SaveData.TrialTimeRemain++;
    }

    public bool ShowControlTutorial
    {
        get
        {
            return m_SaveData.ShowControlTutorial;
        }
        set
        {
            m_SaveData.ShowControlTutorial = value;
        }
    }

    public void RegisterSaveData()
    {
        SaveGameManager.I.RegisterMandatoryData("game_data", this);
    }
    

    #endregion

    #region IAP
    
    public bool IsBoughtIAPPack(string packID)
    {
        // Before SetData has run, every pack reports as bought.
        if (m_SaveData == null)
        {
            return true;
        }

        return m_SaveData.BoughtIAPPacks.Contains(packID);
    }

    #endregion

    #region Firebase Logger

    public string GetPayType()
    {
        // Thresholds are tested from high to low and the first match wins. A total of 30 gives
        // "Whale", 5 gives "Minnow" and 0 gives "Free".
        if (m_SaveData.TotalIAPSpent >= 51)
        {
            return "Super Whale";
        }

        if (m_SaveData.TotalIAPSpent >= 21)
        {
            return "Whale";
        }

        if (m_SaveData.TotalIAPSpent >= 6)
        {
            return "Dolphin";
        }

        if (m_SaveData.TotalIAPSpent >= 1)
        {
            return "Minnow";
        }

        return "Free";
    }

    public void TrackingWhenStartInGame(string mode)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["User_Playing_Time"] = m_SaveData.PlayDay;
        data["User_Pay_Type"] = GetPayType();
        data["User_Collection"] = SingletonMono<DataManager>.I.GetNumUnlockedCharacter();
        data["Mode"] = mode;

        TrackingManager.I.TrackEvent("BUY_IAP", data);
    }

    public void TrackingUseBooster(string booster, string mode)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["User_Playing_Time"] = m_SaveData.PlayDay;
        data["User_Pay_Type"] = GetPayType();
        data["User_Collection"] = SingletonMono<DataManager>.I.GetNumUnlockedCharacter();
        data["Booster"] = booster;
        data["Mode"] = mode;

        TrackingManager.I.TrackEvent("BUY_IAP", data);
    }


    public void WatchAds(string adsType)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["User_Playing_Time"] = m_SaveData.PlayDay;
        data["User_Pay_Type"] = GetPayType();
        data["User_Collection"] = SingletonMono<DataManager>.I.GetNumUnlockedCharacter();
        data["Ads_Type"] = adsType;

        TrackingManager.I.TrackEvent("BUY_IAP", data);

        // The ad count is saved at once through SaveGameManager.
        m_SaveData.AdsCount++;
        SaveGameManager.I.Save(true, true);
    }
    #endregion

    #region COPY PASTE

    public void BuyIAPPack(string packID, int price)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["User_Playing_Time"] = m_SaveData.PlayDay;
        data["User_Pay_Type"] = GetPayType();
        data["User_Collection"] = SingletonMono<DataManager>.I.GetNumUnlockedCharacter();
        data["package"] = packID;
        // Total_Spent, IAP_Count and the pay tier are logged before this price is added. A total
        // of 10 with price 5 logs 10 and then stores 15.
        data["Total_Spent"] = m_SaveData.TotalIAPSpent;
        data["IAP_Count"] = m_SaveData.IAPCount;

        TrackingManager.I.TrackEvent("BUY_IAP", data);

        m_SaveData.TotalIAPSpent += price;
        m_SaveData.IAPCount++;
        
        // Repeat purchases of an owned pack still add to the spend and the count. Only the first
        // purchase of an id is appended and reaches the Save call below.
        if (IsBoughtIAPPack(packID)) return;

        m_SaveData.BoughtIAPPacks.Add(packID);

        SaveGameManager.I.Save(true, true); 
    }
    
    public void UseTrial(string name)
    {
        // There is no floor here, so the value can drop below zero; IsTrialAvailable then reports
        // false until GainTrial or a new day restores it.
        this.m_SaveData.TrialTimeRemain -= 1;
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["Hero"] = name;
        TrackingManager.I.TrackEvent("USE_TRIAL", data);
    }
    #endregion

}
