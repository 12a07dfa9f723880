/// <summary>
/// The kinds of team a player keeps (CardTeamMgr, CardTeamData, another player's team asked for by
/// OtherPlayerMgr). The number is what the team requests and replies carry.
/// </summary>
public enum TeamType
{
    /// <summary>
    /// The common team: story and other PvE fights, and the team other players fight in the arena.
    /// </summary>
    Normal = 1,
    Arena = 2,
    /// <summary>
    /// The endless tower.
    /// </summary>
    EndlessTeam = 3,
    /// <summary>
    /// Guild dungeons and the guild boss.
    /// </summary>
    GuildTeam = 4,
    /// <summary>
    /// The honor (glory) arena's attack team.
    /// </summary>
    HonorAttackTeam = 5,
    /// <summary>
    /// The honor (glory) arena's defence team: what other players fight there.
    /// </summary>
    HONOR_DEFENSE = 6,
    // The three guild tower-defence teams, in order.
    GuildTDTeam1 = 7,
    GuildTDTeam2 = 8,
    GuildTDTeam3 = 9,
    /// <summary>
    /// The barrier arena (rich risk) team.
    /// </summary>
    ChouseBarrier = 10,
    // The three ladder arena teams, in order (a round's team is LadderArena1 + round - 1).
    LadderArena1 = 11,
    LadderArena2 = 12,
    LadderArena3 = 13,
    /// <summary>
    /// The guild war plunder defender's team.
    /// </summary>
    GuildWar = 14,
    /// <summary>
    /// The balance arena.
    /// </summary>
    Balance = 15,
    CrystalNestSelfTeam = 16,
    // The seven-day tower's upper and lower teams.
    sevenDayTowerUpTeam = 17,
    sevenDayTowerDownTeam = 18,
}
