using CrystalNetClient;

/// <summary>
/// Request 33/21 to the game server: send it through Launch.session.
/// </summary>
public class make_C2115_Balance_HotHeroRank
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x21, 0x15, new { });
    }
}
