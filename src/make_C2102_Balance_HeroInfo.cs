using CrystalNetClient;

/// <summary>
/// Request 33/2 to the game server: send it through Launch.session.
/// </summary>
public class make_C2102_Balance_HeroInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x21, 0x02, new { });
    }
}
