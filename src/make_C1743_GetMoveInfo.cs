using CrystalNetClient;

/// <summary>
/// Request 23/67 to the game server: send it through Launch.session.
/// </summary>
public class make_C1743_GetMoveInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x17, 0x43, new { });
    }
}
