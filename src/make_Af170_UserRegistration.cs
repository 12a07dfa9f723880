using CrystalNetClient;

/// <summary>
/// Request 241/112 to the account (center) server: send it through Launch.MJSession.
/// </summary>
public class make_Af170_UserRegistration
{
    public static NetworkPacket Make(string username, string password, string address, string deviceId)
    {
        return NetworkPacket.Make(0xf1, 0x70, new { username, password, address, deviceId });
    }
}
