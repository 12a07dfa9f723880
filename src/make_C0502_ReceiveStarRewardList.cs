using CrystalNetClient;

/// <summary>
/// Request 5/2 to the game server: send it through Launch.session.
/// </summary>
public class make_C0502_ReceiveStarRewardList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x05, 0x02, new { });
    }
}
