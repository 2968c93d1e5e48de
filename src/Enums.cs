// The enums the scripts name. Members are matched by value (sound, music and hit entries carry
// their own index), except where noted.

public enum StateID
{
    /// <summary>
    /// NPCDeadState uses this value as its id.
    /// </summary>
    NullStateID,
    IdleStateID,
    MoveStateID,
    NormalMoveStateID,
    AtkComboStateID,
    DashStateID,
    BlockStateID,
    CounterStateID,
    ChargeEnergyStateID,
    SuperMoveStateID,
    UltimateMoveStateID,
    HitNormalStateID,
    HitHardStateID,
}

/// <summary>
/// Each member is a value handed to the fighters' audio handle, for example JUMP on entering the
/// block state and GROUND_SMASH on a knock-out.
/// </summary>
public enum SoundIndex
{
    BEAM,
    BLOSSOM_KICKING,
    CALL_SPIRIT,
    COUNTER,
    COUNTER_PREPARE,
    DRINKING_PORTION,
    ENEMY_KILLING_BLOSS,
    FINAL_SKILL_CHARGE,
    FINAL_SKILL_LAUNCH,
    GROUND_SMASH,
    HIT_3,
    JUMP,
    JUMP_FLIP_BACKWARD,
    KI_CHARGE_LOOP,
    KI_CHARGE_START,
    NORMAL_BIG_1,
    NORMAL_SKILL,
    SUPER_ATK_1_READY,
    SUPER_ATK_DASH,
    SUPER_BLOSS_PUMCH,
    SUPER_KAME_1,
    TELEPORT,
    TRANSFORM,
    ULTIMATE_1,
}

/// <summary>
/// Scenes loads the clip for each member from "Sound/" plus the member name, so renaming a member
/// changes the resource it loads.
/// </summary>
public enum MenuSoundIndex
{
    CLICK,
    BACK,
    CHOOSE,
    FIGHT,
    READY,
    KO,
    YOU_WIN,
    YOU_LOSE,
}

/// <summary>
/// Clips are loaded from "Music/" plus the member name, the same way as for the menu sounds.
/// </summary>
public enum MusicIndex
{
    MAIN,
    ARCADE,
    VERUS,
    PREPARE,
    BATTLE,
}

/// <summary>
/// The pack dialogs are consecutive: ShopView opens (DialogIndex)(14 + packIndex) and MenuView
/// BuyFighterPack1Dialog + index; RewardView opens TrialFightDialog + packIndex for packs 1 to 4.
/// </summary>
public enum DialogIndex
{
    /// <summary>
    /// None sits at -1 so that MessageDialog starts the real dialogs at 0.
    /// </summary>
    None = -1,
    MessageDialog,
    ExitGameDialog,
    DailyLoginDialog,
    BuyZeniDialog,
    MessageWithOptionDialog,
    BuyDiamondDialog,
    BuyStarterPackDialog,
    BuyComboPack1Dialog,
    BuyComboPack2Dialog,
    YesNoDialog,
    BoosterDialog,
    AchievementDialog,
    RatingDialog,
    GiftCodeDialog,
    /// <summary>
    /// Counting from MessageDialog at 0 puts this member at 14, which is the base ShopView adds
    /// packIndex to; adding a member before it shifts every pack dialog.
    /// </summary>
    BuyFighterPack1Dialog,
    BuyFighterPack2Dialog,
    BuyFighterPack3Dialog,
    BuyFighterPack4Dialog,
    BuyFighterPack5Dialog,
    BuyFighterPack6Dialog,
    BuyFighterPack7Dialog,
    BuyFighterPack8Dialog,
    BuyFighterPack50Dialog,
    BuyFighterPackAllDialog,
    NoelPackDialog,
    NoelGiftDialog,
    BoosterDialogAfterBuyIAP,
    DailyRewardDialog,
    HelpDialog,
    ShowIAPCharacterDialog,
    PremiumVersionDialog,
    BuyNewFighterPackD1,
    BuyNewFighterPackD2,
    BuyNewFighterPackD3,
    BuyNewFighterPackD4,
    /// <summary>
    /// The four trial dialogs must stay next to each other and in this order for the arithmetic in
    /// RewardView.
    /// </summary>
    TrialFightDialog,
    TrialFightDialog2,
    TrialFightDialog3,
    TrialFightDialog4,
}

public enum CurrencyType
{
    ZENI,
    DIAMOND,
    ADS,
    DIRECT_ADS,
    COMMING_SOON,
    NOEL_GIFT,
}

/// <summary>The value indexes CasinoView.RewardImageSprites.</summary>
public enum CasinoRewardType
{
    /// <summary>
    /// Values 0 to 2 index the casino reward sprites, so reordering these members swaps the
    /// pictures.
    /// </summary>
    CASH,
    DIAMOND,
    FIGHTER,
}

public enum HitDataIndexName
{
    ATK_COMBO_1,
    ATK_COMBO_2,
    ATK_COMBO_3,
    ATK_COMBO_4,
    DASH_ATK,
    COUNTER,
    COUNTER_ATK,
    NORMAL_MOVE,
    SUPER_ATK_1,
    SUPER_ATK_PUSH,
    ULTIMATE_MOVE_0,
    ULTIMATE_MOVE_1,
    ULTIMATE_MOVE_LOSE,
    hitSpecialAtk,
}

public enum HitType
{
    Normal,
    Hard,
    Broken,
}

public enum HitDirection
{
    None,
    Horizol,
    Vertical,
}

public enum TaskIndex
{
    None,
    WantToAtk,
    WantToStrongAtk,
    WantToCounter,
    WantToNormalMove,
    WantToChargeEnergy,
    WantToTransform,
    WantToUltimateMove,
}

public enum ViewIndex
{
    EmptyView,
    MenuView,
    SelectModeView,
    ArcadeView,
    VersusView,
    PrepareFightView,
    RewardView,
    ResultView,
    PauseView,
    ShopView,
    IAPShopView,
    CasinoView,
    SettingView,
    TutorialView,
    HelpView,
    CreditView,
    TournamentMainView,
    TournamentRewardView,
    TournamentChooseFighterView,
    CellPlusView,
}

/// <summary>
/// Daily mission ids: each is the id of a ConfigDailyMission record.
/// </summary>
public static class MissionName
{
    /// <summary>
    /// Each value has to equal the id of its record in the daily mission config.
    /// </summary>
    public const int ARCADEGAMEMODE = 0;
    public const int VERSUSGAMEMODE = 1;
    public const int SURVIVALGAMEMODE = 2;
    public const int USE_CASINO = 3;
    public const int REBORNGAMEMODE = 4;
    public const int NUMBER_OPEN_PANEL_DAILY_REWARD = 5;
}
