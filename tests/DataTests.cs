using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
    [Fact]
    public void ConfigTablesLoadOnTheFrameLoopAndFirstLaunchUnlocksTheFreeFighters()
    {
        LoadConfig();
        Assert.NotEmpty(ConfigDataManager.configBattleMap.records);
        Assert.True(ConfigDataManager.configFighter.records.Count >= 17);
        Assert.NotEmpty(ConfigDataManager.configAI.GetAiLevel((int)GameDifficult.EXPERT));
        Assert.Equal(24, ConfigDataManager.configGameMode.records.Count);
        Assert.Equal(MissionName.NUMBER_OPEN_PANEL_DAILY_REWARD, ConfigDataManager.configDailyMission.records.Last().id);
        // The fighter views bind tile i to record i and know the random tile as the last record,
        // so no coming-soon record (which gets no tile) may stand before it.
        Assert.DoesNotContain(ConfigDataManager.configFighter.records, r => r.price_type == CurrencyType.COMMING_SOON);

        GameSaveData save = new GameSaveData();
        save.InitData();
        var free = ConfigDataManager.configFighter.records.Where(r => r.price_type == CurrencyType.ZENI && r.unlock_price == 0).Select(r => r.name);
        Assert.Equal(free, save.unlockCharacter);
        Assert.Contains(ConfigDataManager.configFighter.records[5].name, save.unlockCharacter);
        Assert.DoesNotContain(ConfigDataManager.configFighter.records.Last().name, save.unlockCharacter);
    }
}
