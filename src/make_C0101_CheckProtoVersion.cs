using CrystalNetClient;

/// <summary>
/// Request 1/1 to the game server: send it through Launch.session.
/// </summary>
public class make_C0101_CheckProtoVersion
{
    public static NetworkPacket Make(int version)
    {
        return NetworkPacket.Make(0x01, 0x01, new { version });
    }
}
