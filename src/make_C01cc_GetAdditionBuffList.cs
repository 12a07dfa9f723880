using CrystalNetClient;

/// <summary>
/// Request 1/204 to the game server: send it through Launch.session.
/// </summary>
public class make_C01cc_GetAdditionBuffList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x01, 0xcc, new { });
    }
}
