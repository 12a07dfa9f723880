using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 18/41 to the game server: send it through Launch.session.
/// </summary>
public class make_C1229_GuildTD_MineInfo
{
    public static NetworkPacket Make(List<int> refMineIds)
    {
        return NetworkPacket.Make(0x12, 0x29, new { refMineIds });
    }
}
