using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily reward of each day, in day order.
/// </summary>
public class DailyRewardConfig : ScriptableObject
{
    public List<DailyRewardConfigData> Record = new List<DailyRewardConfigData>();
}

[Serializable]
public class DailyRewardConfigData
{
    public int DayIndex;
    public DailyRewardManager.DailyRewardType Reward;
    public int Amount;
}
