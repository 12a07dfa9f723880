using CrystalNetClient;

/// <summary>
/// Request 241/87 to the account (center) server: send it through Launch.MJSession.
/// </summary>
public class make_Af157_QueryAccountBindInfo
{
    public static NetworkPacket Make(string deviceId)
    {
        return NetworkPacket.Make(0xf1, 0x57, new { deviceId });
    }
}
