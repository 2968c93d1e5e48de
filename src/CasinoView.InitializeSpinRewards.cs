public partial class CasinoView
{
    /// <summary>
    /// Fills the wheel: eight slots, slot i at i * 45 degrees, their chances out of
    /// Chance_Multiplier summing to it. The fighter on offer is the first of
    /// availableVideoFighterName still locked; once all of them are unlocked, its slot pays
    /// diamonds instead.
    /// </summary>
    void InitializeSpinRewards()
    {
        newUnlockFighterIndex = -1;
        foreach (string name in availableVideoFighterName)
        {
            if (!SingletonMono<DataManager>.I.IsUnlockCharacter(name))
            {
                newUnlockFighterIndex = ConfigDataManager.configFighter.records.FindIndex(record => record.name == name);
                break;
            }
        }

        spinRewardDatas = new RewardSlot[]
        {
            new RewardSlot(CasinoRewardType.CASH, 20, 30000),
            new RewardSlot(CasinoRewardType.DIAMOND, 2, 15000),
            new RewardSlot(CasinoRewardType.CASH, 50, 20000),
            new RewardSlot(CasinoRewardType.DIAMOND, 5, 10000),
            new RewardSlot(CasinoRewardType.CASH, 100, 12000),
            new RewardSlot(CasinoRewardType.DIAMOND, 10, 5000),
            new RewardSlot(CasinoRewardType.CASH, 500, 7000),
            newUnlockFighterIndex >= 0
                ? new RewardSlot(CasinoRewardType.FIGHTER, 1, 1000)
                : new RewardSlot(CasinoRewardType.DIAMOND, 50, 1000),
        };
    }
}
