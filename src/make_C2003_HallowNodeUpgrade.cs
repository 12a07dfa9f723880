using CrystalNetClient;

/// <summary>
/// Request 32/3 to the game server: send it through Launch.session.
/// </summary>
public class make_C2003_HallowNodeUpgrade
{
    public static NetworkPacket Make(int nodeId)
    {
        return NetworkPacket.Make(0x20, 0x03, new { nodeId });
    }
}
