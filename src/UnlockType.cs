/// <summary>
/// The features that open at a team level (RefUnlockFunction rows, UnlockFunctionMgr). A feature
/// with no row is always open. Null is "no feature".
/// </summary>
public enum UnlockType
{
    Null = 0,
    /// <summary>
    /// Quests and achievements.
    /// </summary>
    Task = 1,
    Mail = 2,
    Friend = 3,
    Upgrade = 4,
    /// <summary>
    /// The daily sign-in popup at entry.
    /// </summary>
    /// <summary>
    /// The activities button (activity window, sign-in).
    /// </summary>
    ActiveButton = 6,
    /// <summary>
    /// The PvP arena (ArenaPrepareWindow), one of the arenas of the arena hub.
    /// </summary>
    ArenaPVP = 8,
    /// <summary>
    /// The arena hub (ArenaSelectWindow) and its main-city button.
    /// </summary>
    PVP = 9,
    Recycle = 10,
    /// <summary>
    /// The cheer places of a team.
    /// </summary>
    Cheer = 11,
    /// <summary>
    /// The challenge hub (ChallengeWindow) and its main-city button.
    /// </summary>
    Challenge = 12,
    Guild = 13,
    Guardian = 14,
    /// <summary>
    /// The mines (MineSelectWindow).
    /// </summary>
    Mine = 15,
    LadderArena = 16,
    /// <summary>
    /// The honor (glory) arena.
    /// </summary>
    GloryArena = 17,
    WorldBoss = 18,
    BalancedArena = 19,
    // The main city's team places 3 to 5.
    Position_3 = 20,
    Position_4 = 21,
    Position_5 = 22,
    Equip = 23,
    EquipForge = 24,
    EquipForgeMake = 25,
    EquipInlay = 26,
    EquipStrengthen = 27,
    GemIdentify = 28,
    Formation = 29,
    Weapon = 30,
    Confusion = 31,
    DailyQuest = 32,
    VIP = 33,
    Semimonthly = 34,
    /// <summary>
    /// The rankings and star vote.
    /// </summary>
    RankRanking = 35,
    /// <summary>
    /// The hallows (camps and nodes) of the upgrade hub.
    /// </summary>
    unlockHallows = 36,
    UnlockInherit = 37,
    MainCity_SonyActAccRecharge = 38,
    /// <summary>
    /// The rune treasure hunt.
    /// </summary>
    fuwenxunbao = 39,
    /// <summary>
    /// The crystal nest (its own team).
    /// </summary>
    tianxiaoying = 40,
    /// <summary>
    /// The seven-day tower (its upper and lower teams).
    /// </summary>
    xinyuansi = 41,
    /// <summary>
    /// The sky arena.
    /// </summary>
    ArenaSky = 42,
    /// <summary>
    /// The hero trials (exp and gold).
    /// </summary>
    TrialTask = 43,
    /// <summary>
    /// The endless tower (climb tower).
    /// </summary>
    DreamLand = 44,
    ElementLevel = 45,
    /// <summary>
    /// Tower defence.
    /// </summary>
    TD = 46,
    RichRisk = 47,
    /// <summary>
    /// The maze (search levels).
    /// </summary>
    Maze = 48,
    /// <summary>
    /// The maze rich-man activity.
    /// </summary>
    Level_Act20002 = 49,
    /// <summary>
    /// The adventure (story) levels.
    /// </summary>
    RiskLevel = 50,
    Atlas = 51,
    Bag = 52,
    Hero = 53,
    /// <summary>
    /// The card draw (divination).
    /// </summary>
    Gacha = 54,
    BossLevel = 55,
    Chat = 56,
    Option = 57,
    GuildWar = 58,
    ActiveHappy7 = 59,
    BuyGold = 60,
    /// <summary>
    /// The market shop.
    /// </summary>
    UT_MarketShop = 61,
    /// <summary>
    /// The tower shop.
    /// </summary>
    MoneyTower = 62,
    UT_TreasureKing = 63,
    UT_ThreeMatch = 64,
    UT_DreamGift = 65,
    UT_FateDraw = 66,
    UT_Happy = 67,
    TeamGuardian = 68,
    WearyIcon = 69,
    KuangDong = 70,
    Unlock_MineCaveSlot = 71,
    // The recycle window's tabs.
    SoulRecovery = 72,
    RebirthRecover = 73,
    SellRecover = 74,
    MergeRecover = 75,
    BreakRecover = 76,
    // Never announced on the level-up screen.
    FREECHANGE_SKILL = 77,
    SKILLLEVELUP1 = 78,
    VITALITY = 79,
    FRIENDSHIP = 80,
    HIRESYSTEMGOLD = 81,
}
