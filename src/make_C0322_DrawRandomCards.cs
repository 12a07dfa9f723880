using CrystalNetClient;

/// <summary>
/// Request 3/34 to the game server: send it through Launch.session.
/// </summary>
public class make_C0322_DrawRandomCards
{
    public static NetworkPacket Make(int type, int times)
    {
        return NetworkPacket.Make(0x03, 0x22, new { type, times });
    }
}
