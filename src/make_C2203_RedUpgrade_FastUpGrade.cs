using CrystalNetClient;

/// <summary>
/// Request 34/3 to the game server: send it through Launch.session.
/// </summary>
public class make_C2203_RedUpgrade_FastUpGrade
{
    public static NetworkPacket Make(long cardSid)
    {
        return NetworkPacket.Make(0x22, 0x03, new { cardSid });
    }
}
