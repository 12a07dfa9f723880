using CrystalNetClient;

/// <summary>
/// Request 10/90 to the game server: send it through Launch.session.
/// </summary>
public class make_C0a5a_GuildFinals_PointFightRecords
{
    public static NetworkPacket Make(int matchType, long guildId)
    {
        return NetworkPacket.Make(0x0a, 0x5a, new { matchType, guildId });
    }
}
