using CrystalNetClient;

/// <summary>
/// Request 8/100 to the game server: send it through Launch.session.
/// </summary>
public class make_C0864_CardQualityUpWithRune
{
    public static NetworkPacket Make(long cardSid)
    {
        return NetworkPacket.Make(0x08, 0x64, new { cardSid });
    }
}
