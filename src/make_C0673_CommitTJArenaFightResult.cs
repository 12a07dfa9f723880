using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 6/115 to the game server: send it through Launch.session.
/// </summary>
public class make_C0673_CommitTJArenaFightResult
{
    public static NetworkPacket Make(long fightId, core.ProtoEnum.TJArenaFightResult result, List<core.FightCheck.data> checks)
    {
        return NetworkPacket.Make(0x06, 0x73, new { fightId, result, checks });
    }
}
