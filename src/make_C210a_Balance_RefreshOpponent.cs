using CrystalNetClient;

/// <summary>
/// Request 33/10 to the game server: send it through Launch.session.
/// </summary>
public class make_C210a_Balance_RefreshOpponent
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x21, 0x0a, new { });
    }
}
