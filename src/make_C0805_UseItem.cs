using CrystalNetClient;

/// <summary>
/// Request 8/5 to the game server: send it through Launch.session.
/// </summary>
public class make_C0805_UseItem
{
    public static NetworkPacket Make(int itemId, int count)
    {
        return NetworkPacket.Make(0x08, 0x05, new { itemId, count });
    }
}
