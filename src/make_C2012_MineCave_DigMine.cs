using CrystalNetClient;

/// <summary>
/// Request 32/18 to the game server: send it through Launch.session.
/// </summary>
public class make_C2012_MineCave_DigMine
{
    public static NetworkPacket Make(int caveId, int slotId)
    {
        return NetworkPacket.Make(0x20, 0x12, new { caveId, slotId });
    }
}
