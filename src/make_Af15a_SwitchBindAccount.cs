using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 241/90 to the account (center) server: send it through Launch.MJSession.
/// </summary>
public class make_Af15a_SwitchBindAccount
{
    public static NetworkPacket Make(string platform, List<string> args)
    {
        return NetworkPacket.Make(0xf1, 0x5a, new { platform, args });
    }
}
