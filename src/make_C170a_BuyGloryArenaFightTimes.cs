using CrystalNetClient;

/// <summary>
/// Request 23/10 to the game server: send it through Launch.session.
/// </summary>
public class make_C170a_BuyGloryArenaFightTimes
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x17, 0x0a, new { });
    }
}
