using CrystalNetClient;

/// <summary>
/// Request 32/26 to the game server: send it through Launch.session.
/// </summary>
public class make_C201a_MineCave_OpenRewardSlot
{
    public static NetworkPacket Make(long cid, int slotId)
    {
        return NetworkPacket.Make(0x20, 0x1a, new { cid, slotId });
    }
}
