/// <summary>
/// The rule variant a dungeon is fought under (set beside its DungeonType).
/// </summary>
public enum BattleType
{
    Normal,
    DUNGEON_HARD,
    TrialExp,
    TrialGold,
    // Endless-tower variants.
    HUNTING,
    BattleNewGender,
    TrialEnergy,
    TrialHp,
    TrialNumber,
    LifeBar,
    SEARCH,
    // Guild dungeon variants.
    GUILD_SUPPLY,
    BossBattle,
    GuildBattle,
}
