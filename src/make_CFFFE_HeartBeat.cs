using CrystalNetClient;

/// <summary>
/// Request 255/254 to the game server: send it through Launch.session.
/// </summary>
public class make_CFFFE_HeartBeat
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0xff, 0xfe, new { });
    }
}
