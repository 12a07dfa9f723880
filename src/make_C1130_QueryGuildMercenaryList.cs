using CrystalNetClient;

/// <summary>
/// Request 17/48 to the game server: send it through Launch.session.
/// </summary>
public class make_C1130_QueryGuildMercenaryList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x11, 0x30, new { });
    }
}
