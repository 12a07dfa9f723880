/// <summary>
/// The kind of a dungeon (BaseDungeon.dungeonType), one member a kind. The ones no dungeon class
/// sets are kinds the rules and windows test for.
/// </summary>
public enum DungeonType
{
    // Story level (NormalDungeon), and the element level as an item source; a hard (elite) level
    // and an element level are fought as story levels.
    Normal,
    DT_ElementLevel,
    // Trials (exp and gold), endless tower, boss levels, world boss, tutorial.
    TrailDungeon,
    EndlessTower,
    Boss,
    DT_WORLD_BOSS,
    Teach,
    // Guild dungeon, its search, guild-war plunder and guild finals.
    GuildDungeon,
    Search,
    GuildWarPveDungeon,
    GuildWarPvpDungeon,
    // The finals' PvE: the single fight (GuildFinalPveOne) and the many-fighter one (GuildFinalPveMore).
    WorldCompetion,
    PartsCompetition,
    GuildFinalPVP,
    // Arenas (AI against AI, except the manual sky arena).
    Arena,
    HONOR_ARENA,
    MANUAL_ARENA,
    LADDER_ARENA,
    Tournaments,
    RiskArena,
    BalanceArena,
    DT_FRIEND,
    // Guild tower defence: attacking a mine, defending one.
    ActivityBossDungeon,
    DT_TOWER_DEFENSE,

    // Kinds tested by the rules and windows that no dungeon here sets.
    DT_CONTEND,
    DT_CONTEND_INSET,
    DT_CONTEND_REVENGE,
    DT_CONTEND_REVENGE_INSET,
    DT_VIP_BFIGHT,
    DT_PROTECT_JINBI,
    DT_TUJIAN,
    DT_ABYSSS,
    DT_ABYSSS_PREVIEW,
    DT_IRONMAIDEN,
    DT_DARKSTREET,
    Game,
    End,
    Contest,
    HpChange,
    Polytene,
    GuardDungeon,
    Team,
    BattleArena,
    Guild,
    MeleeArena,
    CompetitionArena,
    GuildBoss,
    DoubleElevenArenaPoints,
    HeroCopy,
    ExchangeOut,
    cardDungeon,
    dailyTask,
    tdLineup,
    tdShrineGoddess,
    tdCompetition,

    // Item sources (RefProduce.DungeonType) that are no dungeon: shops and other screens.
    DT_ActMaze,
    DT_Maze,
    DT_ArenaCenter,
    DT_Resource,
    DT_FirestBuy,
    DT_Divination,
    DT_MagicShop,
    DT_MarketShop,
    DT_MazeShop,
    DT_PetShop,
    DT_GuildShop,
    DT_WorldShop,
    DT_TowerShop,

    HardNormal = Normal,
    GuildFinalPVEOne = WorldCompetion,
    GuildFinalPveMore = PartsCompetition,
}
