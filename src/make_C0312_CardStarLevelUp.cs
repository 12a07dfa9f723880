using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 3/18 to the game server: send it through Launch.session.
/// </summary>
public class make_C0312_CardStarLevelUp
{
    public static NetworkPacket Make(long cardSid, List<long> materials)
    {
        return NetworkPacket.Make(0x03, 0x12, new { cardSid, materials });
    }
}
