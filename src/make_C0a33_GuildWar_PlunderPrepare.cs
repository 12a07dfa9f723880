using CrystalNetClient;

/// <summary>
/// Request 10/51 to the game server: send it through Launch.session.
/// </summary>
public class make_C0a33_GuildWar_PlunderPrepare
{
    public static NetworkPacket Make(int id)
    {
        return NetworkPacket.Make(0x0a, 0x33, new { id });
    }
}
