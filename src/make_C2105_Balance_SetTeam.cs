using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 33/5 to the game server: send it through Launch.session.
/// </summary>
public class make_C2105_Balance_SetTeam
{
    public static NetworkPacket Make(List<int> balanceIds)
    {
        return NetworkPacket.Make(0x21, 0x05, new { balanceIds });
    }
}
