using CrystalNetClient;

/// <summary>
/// Request 8/3 to the game server: send it through Launch.session.
/// </summary>
public class make_C0803_RequireEquipchipList
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x08, 0x03, new { });
    }
}
