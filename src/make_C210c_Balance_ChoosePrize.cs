using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 33/12 to the game server: send it through Launch.session.
/// </summary>
public class make_C210c_Balance_ChoosePrize
{
    public static NetworkPacket Make(List<int> choose)
    {
        return NetworkPacket.Make(0x21, 0x0c, new { choose });
    }
}
