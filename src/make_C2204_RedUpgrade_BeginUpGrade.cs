using CrystalNetClient;

/// <summary>
/// Request 34/4 to the game server: send it through Launch.session.
/// </summary>
public class make_C2204_RedUpgrade_BeginUpGrade
{
    public static NetworkPacket Make(long cardSid)
    {
        return NetworkPacket.Make(0x22, 0x04, new { cardSid });
    }
}
