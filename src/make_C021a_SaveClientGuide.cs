using CrystalNetClient;

/// <summary>
/// Request 2/26 to the game server: send it through Launch.session.
/// </summary>
public class make_C021a_SaveClientGuide
{
    public static NetworkPacket Make(int group, string finishIds, string triggerIds)
    {
        return NetworkPacket.Make(0x02, 0x1a, new { group, finishIds, triggerIds });
    }
}
