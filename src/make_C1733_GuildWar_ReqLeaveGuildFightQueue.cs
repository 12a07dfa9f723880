using CrystalNetClient;

/// <summary>
/// Request 23/51 to the game server: send it through Launch.session.
/// </summary>
public class make_C1733_GuildWar_ReqLeaveGuildFightQueue
{
    public static NetworkPacket Make(int id)
    {
        return NetworkPacket.Make(0x17, 0x33, new { id });
    }
}
