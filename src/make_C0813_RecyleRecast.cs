using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 8/19 to the game server: recast the chosen things (per thing its Recyle_ItemType and
/// id); the reply is the SellResultData.
/// </summary>
public class make_C0813_RecyleRecast
{
    public static NetworkPacket Make(List<int> itemTypes, List<long> ids)
    {
        return NetworkPacket.Make(0x08, 0x13, new { itemTypes, ids });
    }
}
