using CrystalNetClient;

/// <summary>
/// Request 11/6 to the game server: send it through Launch.session.
/// </summary>
public class make_C0b06_BuyGridLimit
{
    public static NetworkPacket Make(core.ProtoEnum.SettingType type)
    {
        return NetworkPacket.Make(0x0b, 0x06, new { type });
    }
}
