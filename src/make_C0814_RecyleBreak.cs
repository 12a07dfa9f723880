using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 8/20 to the game server: break the chosen things (per thing its Recyle_ItemType and
/// id); the reply is the SellResultData.
/// </summary>
public class make_C0814_RecyleBreak
{
    public static NetworkPacket Make(List<int> itemTypes, List<long> ids)
    {
        return NetworkPacket.Make(0x08, 0x14, new { itemTypes, ids });
    }
}
