using CrystalNetClient;

/// <summary>
/// Request 241/89 to the account (center) server: send it through Launch.MJSession.
/// </summary>
public class make_Af159_AccountUnbind
{
    public static NetworkPacket Make(string deviceId, string platform)
    {
        return NetworkPacket.Make(0xf1, 0x59, new { deviceId, platform });
    }
}
