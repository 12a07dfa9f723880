using CrystalNetClient;

/// <summary>
/// Request 10/84 to the game server: a guild-final PvE fight's kills and score.
/// </summary>
public class make_C0a54_GuildFinals_CommitPVEFight
{
    public static NetworkPacket Make(int levelId, int killCount, int score)
    {
        return NetworkPacket.Make(0x0a, 0x54, new { levelId, killCount, score });
    }
}
