using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 3/9 to the game server: send it through Launch.session.
/// </summary>
public class make_C0309_SaveCardTeam
{
    public static NetworkPacket Make(TeamType type, List<long> battle, List<long> reserve, List<long> cheer, List<core.CheerCard.data> reservePos)
    {
        return NetworkPacket.Make(0x03, 0x09, new { type, battle, reserve, cheer, reservePos });
    }
}
