/*
 * Runs a daily reward sequence whose position and last claim day live in one save object, and
 * whose rewards come from a config list loaded from Resources. SetData must run first, because the
 * other methods read m_SaveData. Init loads the config, numbers its entries and calls CheckReward.
 * CheckReward opens the reward dialog when the UTC day has changed and rewards remain. ClaimReward
 * grants the entry at the current index, shows a message, moves to the next entry and persists
 * both save stores.
 */
using System;
using RalraLia;
using UnityEngine;

/// <summary>
/// Reward everyday.
/// </summary>
public class DailyRewardManager : Singleton<DailyRewardManager>, ISaveData
{
    #region Data Saving

    /// <summary>
    /// LastClaimDay holds a UTC day of year from 1 to 366, with -1 meaning not yet set; ClaimedDay
    /// counts claimed rewards and is also the index of the next entry in Config.Record.
    /// </summary>
    public class DailyRewardSaveData
    {
        public int LastClaimDay = -1;
        public int ClaimedDay = 0;
        public int SAVE_VERSION = 1;
    }

    private DailyRewardSaveData m_SaveData;

    /// <summary>
    /// Return the data to save game.
    /// </summary>
    public object GetData()
    {
        return m_SaveData;
    }

    /// <summary>
    /// Receive save data from save game.
    /// </summary>
    public void SetData(string data)
    {
        if (string.IsNullOrEmpty(data))
        {
            m_SaveData = new DailyRewardSaveData();
        }
        else
        {
            m_SaveData = JsonUtility.FromJson<DailyRewardSaveData>(data);
        }
        
        // On a fresh save, today is stored as the last claim day. A first load on day 100
        // therefore opens no popup until day 101.
        if (m_SaveData.LastClaimDay == -1)
        {
            m_SaveData.LastClaimDay = DateTime.UtcNow.DayOfYear;
        }
    }
    #endregion

    public const int DailyRewardMultiplier = 1;


    public enum DailyRewardType
    {
        Diamond,
        Gold,
        Xeno,
        Girl_Saiyan,
        BlackGoku3
    }

    public DailyRewardConfig Config;

    private bool m_IsDailyRewardPopupOpening;

    /// <summary>
    /// Callers must keep ClaimedDay below Record.Count; CheckReward stops opening the dialog once
    /// that limit is reached.
    /// </summary>
    public DailyRewardConfigData GetReward()
    {
        return Config.Record[m_SaveData.ClaimedDay];
    }

    public bool CanClaimReward()
    {
        return true;
    }
    public void Init()
    {
        Config = Resources.Load<DailyRewardConfig>("Config/DailyRewardConfig");
        // Each record's DayIndex is set to its list position, so it matches the ClaimedDay value
        // that selects it.
        for (int i = 0; i < Config.Record.Count; i++)
        {
            Config.Record[i].DayIndex = i;
        }

        // CheckReward runs only after Config is assigned, because it reads Config.Record.Count.
        CheckReward();
    }

    public void ClaimReward()
    {
        DailyRewardConfigData configData = Config.Record[m_SaveData.ClaimedDay];

        MessageDialogParams messageParams = new MessageDialogParams();
        // Currency rewards use Amount; character rewards unlock a fixed key and ignore Amount.
        switch (configData.Reward)
        {
            case DailyRewardType.Diamond:
                SingletonMono<DataManager>.I.AddDiamond(configData.Amount);
                messageParams.msg = string.Format("Your daily reward: {0} Diamond!!", configData.Amount);
                break;
            case DailyRewardType.Gold:
                SingletonMono<DataManager>.I.AddZeni(configData.Amount);
                messageParams.msg = string.Format("Your daily reward: {0} Zenni!!", configData.Amount);
                break;
            case DailyRewardType.Xeno:
                SingletonMono<DataManager>.I.UnlockNewCharacter(CurrencyType.COMMING_SOON, 0, "Boss4");
                messageParams.msg = "Your daily reward: Xeno Fighter!!";
                break;
            case DailyRewardType.Girl_Saiyan:
                SingletonMono<DataManager>.I.UnlockNewCharacter(CurrencyType.COMMING_SOON, 0, "Boss8");
                messageParams.msg = "Your daily reward: Saiyan Fighter!!";
                break;
            case DailyRewardType.BlackGoku3:
                SingletonMono<DataManager>.I.UnlockNewCharacter(CurrencyType.COMMING_SOON, 0, "GOD BLACK GOKU");
                messageParams.msg = "Your daily reward: God Black Goku Fighter!!";
                break;
        }

        DialogManager.Show(DialogIndex.MessageDialog, messageParams);

        // The claim day is stamped, the index advances (for example 2 to 3, so GetReward then
        // returns Record[3]) and the open flag is cleared so the dialog can be shown again.
        m_SaveData.LastClaimDay = DateTime.UtcNow.DayOfYear;
        m_SaveData.ClaimedDay += 1;
        m_IsDailyRewardPopupOpening = false;

        SingletonMono<DataManager>.I.SaveGameData();
        SaveGameManager.I.Save(true, true);
    }

    public bool IsDailyRewardPopupOpen() { return m_IsDailyRewardPopupOpening; }



    /// <summary>
    /// Check that player have new reward.
    /// Auto open daily reward popup, if player have a new reward.
    /// </summary>
    public void CheckReward()
    {
        // With 7 records, ClaimedDay reaches 7 after the last claim and the method returns here
        // from then on.
        if (m_SaveData.ClaimedDay >= Config.Record.Count)
        {
            return;
        }

        // Only the day of year is compared, so any UTC date change counts, including day 365 to
        // day 1. The flag stops a second dialog from opening over one that is already open.
        if (DateTime.UtcNow.DayOfYear != m_SaveData.LastClaimDay && !m_IsDailyRewardPopupOpening)
            {
                m_IsDailyRewardPopupOpening = true;
                DialogManager.Show(DialogIndex.DailyRewardDialog);
        }
    }


    /// <summary>
    /// Register save data.
    /// </summary>
    public void RegisterSaveData()
    {
        SaveGameManager.I.RegisterMandatoryData("dailyreward", this);
    }
    public int GetClaimedDay()
    {
        return m_SaveData.ClaimedDay;
    }

    /// <summary>
    /// Unlike CheckReward, this ignores the date and the claimed count; it checks only the open
    /// flag.
    /// </summary>
    public void OpenDailyRewardPopup()
    {
        if (!m_IsDailyRewardPopupOpening)
        {
            m_IsDailyRewardPopupOpening = true;
            DialogManager.Show(DialogIndex.DailyRewardDialog);
        }
    }

    /// <summary>
    /// True until the first claim increments ClaimedDay.
    /// </summary>
    public bool IsFirstTime()
    {
        return m_SaveData.ClaimedDay == 0;
    }
}
