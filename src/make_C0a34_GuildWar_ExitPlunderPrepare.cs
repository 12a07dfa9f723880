using CrystalNetClient;

/// <summary>
/// Request 10/52 to the game server: send it through Launch.session.
/// </summary>
public class make_C0a34_GuildWar_ExitPlunderPrepare
{
    public static NetworkPacket Make(int id)
    {
        return NetworkPacket.Make(0x0a, 0x34, new { id });
    }
}
