using CrystalNetClient;

/// <summary>
/// Request 32/5 to the game server: send it through Launch.session.
/// </summary>
public class make_C2005_HallowResetNode
{
    public static NetworkPacket Make(int camp)
    {
        return NetworkPacket.Make(0x20, 0x05, new { camp });
    }
}
