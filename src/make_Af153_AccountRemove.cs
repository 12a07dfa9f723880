using CrystalNetClient;

/// <summary>
/// Request 241/83 to the account (center) server: send it through Launch.MJSession.
/// </summary>
public class make_Af153_AccountRemove
{
    public static NetworkPacket Make(string deviceId, string platform)
    {
        return NetworkPacket.Make(0xf1, 0x53, new { deviceId, platform });
    }
}
