using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 8/16 to the game server: sell the chosen things (per thing its Recyle_ItemType and
/// id); the reply is the SellResultData.
/// </summary>
public class make_C0810_RecyleSell
{
    public static NetworkPacket Make(List<int> itemTypes, List<long> ids)
    {
        return NetworkPacket.Make(0x08, 0x10, new { itemTypes, ids });
    }
}
