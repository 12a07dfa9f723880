using CrystalNetClient;

/// <summary>
/// Request 11/176 to the game server: send it through Launch.session.
/// </summary>
public class make_C0bb0_LadderArena_QueryInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x0b, 0xb0, new { });
    }
}
