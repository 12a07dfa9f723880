using CrystalNetClient;

/// <summary>
/// Request 33/9 to the game server: send it through Launch.session.
/// </summary>
public class make_C2109_Balance_FightReviews
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x21, 0x09, new { });
    }
}
