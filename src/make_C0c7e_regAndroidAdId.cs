using CrystalNetClient;

/// <summary>
/// Request 12/126 to the game server: send it through Launch.session.
/// </summary>
public class make_C0c7e_regAndroidAdId
{
    public static NetworkPacket Make(string advertisingId)
    {
        return NetworkPacket.Make(0x0c, 0x7e, new { advertisingId });
    }
}
