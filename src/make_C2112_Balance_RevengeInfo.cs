using CrystalNetClient;

/// <summary>
/// Request 33/18 to the game server: send it through Launch.session.
/// </summary>
public class make_C2112_Balance_RevengeInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x21, 0x12, new { });
    }
}
