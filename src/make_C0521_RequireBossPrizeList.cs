using CrystalNetClient;

/// <summary>
/// Request 5/33 to the game server: send it through Launch.session.
/// </summary>
public class make_C0521_RequireBossPrizeList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x05, 0x21, new { });
    }
}
