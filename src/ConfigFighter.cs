/*
 * Holds fighter rows with names, an image, an unlock price and a level_data string that can be
 * split by comma or by asterisk.
 */
using Platform.GameData;
using System;

[Serializable]
public class ConfigFighterRecord
{
    /// <summary>
    /// game name 
    /// </summary>
    public string name;
    public string display_name;
    public string skin_name;
    public string image;
    public string level_data;

    /// <summary>
    /// AI level
    /// </summary>
    public int ai_level;
    public int unlock_price;
    public CurrencyType price_type;

    /// <summary>
    /// With no comma present, Split returns a one-element array holding the whole string; a null
    /// level_data throws here.
    /// </summary>
    public string[] GetLevelData()
    {
        return level_data.Split(',');
    }

    public string[] GetLevelDataByAsterisk()
    {
        return level_data.Split('*');
    }
}

public class ConfigFighter : BNDataTable<ConfigFighterRecord>
{

}
