using CrystalNetClient;

/// <summary>
/// Request 255/253 to the account (center) server: send it through Launch.MJSession.
/// </summary>
public class make_AFFFD_HeartBeat
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0xff, 0xfd, new { });
    }
}
