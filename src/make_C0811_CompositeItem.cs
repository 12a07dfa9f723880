using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 8/17 to the game server: merge the chosen things (per thing its Recyle_ItemType and
/// id); the reply is S_CompositeItem.
/// </summary>
public class make_C0811_CompositeItem
{
    public static NetworkPacket Make(List<int> itemTypes, List<long> ids)
    {
        return NetworkPacket.Make(0x08, 0x11, new { itemTypes, ids });
    }
}
