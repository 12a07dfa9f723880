using CrystalNetClient;

/// <summary>
/// Request 23/8 to the game server: send it through Launch.session.
/// </summary>
public class make_C1708_QueryGloryArenaFightReviewList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x17, 0x08, new { });
    }
}
