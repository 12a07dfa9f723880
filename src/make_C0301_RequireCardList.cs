using CrystalNetClient;

/// <summary>
/// Request 3/1 to the game server: send it through Launch.session.
/// </summary>
public class make_C0301_RequireCardList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x03, 0x01, new { });
    }
}
