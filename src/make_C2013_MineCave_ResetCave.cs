using CrystalNetClient;

/// <summary>
/// Request 32/19 to the game server: send it through Launch.session.
/// </summary>
public class make_C2013_MineCave_ResetCave
{
    public static NetworkPacket Make(int caveId)
    {
        return NetworkPacket.Make(0x20, 0x13, new { caveId });
    }
}
