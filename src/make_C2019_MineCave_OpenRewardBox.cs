using CrystalNetClient;

/// <summary>
/// Request 32/25 to the game server: send it through Launch.session.
/// </summary>
public class make_C2019_MineCave_OpenRewardBox
{
    public static NetworkPacket Make(int boxId)
    {
        return NetworkPacket.Make(0x20, 0x19, new { boxId });
    }
}
