using CrystalNetClient;

/// <summary>
/// Request 34/1 to the game server: send it through Launch.session.
/// </summary>
public class make_C2201_RedUpgrade_UpGrade
{
    public static NetworkPacket Make(long cardSid)
    {
        return NetworkPacket.Make(0x22, 0x01, new { cardSid });
    }
}
