using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 8/18 to the game server: melt the chosen things (per thing its Recyle_ItemType and
/// id); the reply is the SellResultData.
/// </summary>
public class make_C0812_RecyleMelt
{
    public static NetworkPacket Make(List<int> itemTypes, List<long> ids)
    {
        return NetworkPacket.Make(0x08, 0x12, new { itemTypes, ids });
    }
}
