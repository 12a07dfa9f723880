using CrystalNetClient;

/// <summary>
/// Request 10/85 to the game server: send it through Launch.session.
/// </summary>
public class make_C0a55_GuildFinals_BeginPVPFight
{
    public static NetworkPacket Make(long guildId, int serverId, long playerId)
    {
        return NetworkPacket.Make(0x0a, 0x55, new { guildId, serverId, playerId });
    }
}
