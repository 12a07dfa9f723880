using CrystalNetClient;

/// <summary>
/// Request 12/127 to the game server: send it through Launch.session.
/// </summary>
public class make_C0c7f_regPlayerPushInfo
{
    public static NetworkPacket Make(string deviceToken, string registrationId, string platform)
    {
        return NetworkPacket.Make(0x0c, 0x7f, new { deviceToken, registrationId, platform });
    }
}
