using CrystalNetClient;

/// <summary>
/// Request 8/1 to the game server: send it through Launch.session.
/// </summary>
public class make_C0801_RequireItemList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x08, 0x01, new { });
    }
}
