using CrystalNetClient;

/// <summary>
/// Request 14/2 to the game server: send it through Launch.session.
/// </summary>
public class make_C0e02_RequirePrivateHistory
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x0e, 0x02, new { });
    }
}
