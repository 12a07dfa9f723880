using CrystalNetClient;

/// <summary>
/// Request 8/2 to the game server: send it through Launch.session.
/// </summary>
public class make_C0802_RequireEquipList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x08, 0x02, new { });
    }
}
