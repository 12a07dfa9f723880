using CrystalNetClient;

/// <summary>
/// Request 241/80 to the account (center) server: send it through Launch.MJSession.
/// </summary>
public class make_Af150_Login
{
    public static NetworkPacket Make(string username, string password, string address, string deviceId, string platform, string chargePlatform, string clientIp, string country)
    {
        return NetworkPacket.Make(0xf1, 0x50, new { username, password, address, deviceId, platform, chargePlatform, clientIp, country });
    }
}
