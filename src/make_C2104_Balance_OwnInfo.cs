using CrystalNetClient;

/// <summary>
/// Request 33/4 to the game server: send it through Launch.session.
/// </summary>
public class make_C2104_Balance_OwnInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x21, 0x04, new { });
    }
}
