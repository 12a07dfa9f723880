using CrystalNetClient;

/// <summary>
/// Request 5/96 to the game server: send it through Launch.session.
/// </summary>
public class make_C0560_QueryElemLevelInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x05, 0x60, new { });
    }
}
