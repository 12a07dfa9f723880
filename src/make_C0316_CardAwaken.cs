using CrystalNetClient;

/// <summary>
/// Request 3/22 to the game server: send it through Launch.session.
/// </summary>
public class make_C0316_CardAwaken
{
    public static NetworkPacket Make(long cardSid)
    {
        return NetworkPacket.Make(0x03, 0x16, new { cardSid });
    }
}
