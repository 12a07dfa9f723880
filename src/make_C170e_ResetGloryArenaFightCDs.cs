using CrystalNetClient;

/// <summary>
/// Request 23/14 to the game server: send it through Launch.session.
/// </summary>
public class make_C170e_ResetGloryArenaFightCDs
{
    public static NetworkPacket Make()
    {
        return NetworkPacket.Make(0x17, 0x0e, new { });
    }
}
