/*
 * Holds daily mission rows: an id, description text, a target count, and a reward amount with its
 * currency type.
 */
using Platform.GameData;
using System;


[Serializable]
public class ConfigDailyMissionRecord
{
    public int id;
    public string desciption;
    public int target;
    public int reward;
    public CurrencyType reward_type;

}

public class ConfigDailyMission : BNDataTable<ConfigDailyMissionRecord>
{
}
