using CrystalNetClient;

/// <summary>
/// Request 12/171 to the game server: send it through Launch.session.
/// </summary>
public class make_C0cab_CrystalDraw
{
    public static NetworkPacket Make(bool isTen)
    {
        return NetworkPacket.Make(0x0c, 0xab, new { isTen });
    }
}
