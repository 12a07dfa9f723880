using CrystalNetClient;

/// <summary>
/// Request 33/13 to the game server: send it through Launch.session.
/// </summary>
public class make_C210d_Balance_ReadFightReview
{
    public static NetworkPacket Make(long fightId)
    {
        return NetworkPacket.Make(0x21, 0x0d, new { fightId });
    }
}
