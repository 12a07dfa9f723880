using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 33/6 to the game server: send it through Launch.session.
/// </summary>
public class make_C2106_Balance_BeginFight
{
    public static NetworkPacket Make(int type, long defenderCid, List<int> cardIds)
    {
        return NetworkPacket.Make(0x21, 0x06, new { type, defenderCid, cardIds });
    }
}
