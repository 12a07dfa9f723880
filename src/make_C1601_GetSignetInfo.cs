using CrystalNetClient;

/// <summary>
/// Request 22/1 to the game server: send it through Launch.session.
/// </summary>
public class make_C1601_GetSignetInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x16, 0x01, new { });
    }
}
