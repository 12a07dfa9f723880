using CrystalNetClient;

/// <summary>
/// Request 18/25 to the game server: send it through Launch.session.
/// </summary>
public class make_C1219_GuildTD_Help_AskMineInfo
{
    public static NetworkPacket Make(int mineId, int serverId)
    {
        return NetworkPacket.Make(0x12, 0x19, new { mineId, serverId });
    }
}
