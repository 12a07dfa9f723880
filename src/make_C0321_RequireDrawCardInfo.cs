using CrystalNetClient;

/// <summary>
/// Request 3/33 to the game server: send it through Launch.session.
/// </summary>
public class make_C0321_RequireDrawCardInfo
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x03, 0x21, new { });
    }
}
