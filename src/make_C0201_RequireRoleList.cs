using CrystalNetClient;

/// <summary>
/// Request 2/1 to the game server: send it through Launch.session.
/// </summary>
public class make_C0201_RequireRoleList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x02, 0x01, new { });
    }
}
