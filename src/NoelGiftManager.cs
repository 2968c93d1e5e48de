/*
 * Keeps one saved timestamp, ClaimedDay, registered with RalraLia.SaveGameManager under the key
 * "noel_gift". SetData restores it from JSON and fills an empty value with one day past the
 * current UTC time.
 */
using System;
using UnityEngine;

public class NoelGiftManager : Singleton<NoelGiftManager>, RalraLia.ISaveData
{
    public static string sNoelGiftFighter = "Boss15";

    private SaveData saveData;

    public object GetData()
    {
        return saveData;
    }

    public void RegisterSaveData()
    {
        Singleton<RalraLia.SaveGameManager>.I.RegisterMandatoryData("noel_gift", this);
    }

    public void SetData(string data)
    {
        if (string.IsNullOrEmpty(data))
        {
            saveData = new SaveData();
        }
        else
        {
            saveData = JsonUtility.FromJson<SaveData>(data);
        }

        if (string.IsNullOrEmpty(saveData.ClaimedDay))
        {
            saveData.ClaimedDay = DateTime.UtcNow.AddDays(1d).ToString();
        }
    }

    public bool IsClaimedGift()
    {
        return true;
    }

    public void Init()
    {
        Singleton<RalraLia.SaveGameManager>.I.Save(true, true);
    }

    public double GetRemainTime()
    {
        DateTime claimedDay;
        // An unparseable value is replaced with now plus one day, so the result is then about
        // 86400 seconds; a date in the past gives a negative result.
        if (!DateTime.TryParse(saveData.ClaimedDay, out claimedDay))
        {
            claimedDay = DateTime.UtcNow.AddDays(1d);
            saveData.ClaimedDay = DateTime.UtcNow.AddDays(1d).ToString();
        }

        return (claimedDay - DateTime.UtcNow).TotalSeconds;
    }

    [Serializable]
    public class SaveData
    {
        public string ClaimedDay;
    }
}
