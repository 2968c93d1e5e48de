/*
 * Holds game mode rows; the stored integer difficult is cast to the GameDifficult enum when asked.
 */
using Platform.GameData;
using System;

[Serializable]
public class ConfigGameModeRecord
{
    public int id;
    public string name;
    public int reward;
    public int limit_time;
    public string trainer_img;
    public string rule;
    public int difficult;

    /// <summary>
    /// The cast does no range check, so an integer outside the enum's values comes back as an
    /// unnamed enum value.
    /// </summary>
    public GameDifficult GetGameDifficult()
    {
        return (GameDifficult)difficult;
    }

}

public class ConfigGameMode : BNDataTable<ConfigGameModeRecord>
{
}
