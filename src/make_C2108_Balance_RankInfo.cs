using CrystalNetClient;

/// <summary>
/// Request 33/8 to the game server: send it through Launch.session.
/// </summary>
public class make_C2108_Balance_RankInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x21, 0x08, new { });
    }
}
