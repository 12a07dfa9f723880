using CrystalNetClient;

/// <summary>
/// Request 16/64 to the game server: send it through Launch.session.
/// </summary>
public class make_C1040_QueryGuildDungeonList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x10, 0x40, new { });
    }
}
