/*
 * Holds battle map rows, each an id, a name and a prefab string.
 */
using Platform.GameData;
using System;


[Serializable]
public class ConfigBattleMapRecord
{
    public int id;
    public string name; 
    public string prefab;

}

public class ConfigBattleMap : BNDataTable<ConfigBattleMapRecord>
{
}
