using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 33/7 to the game server: send it through Launch.session.
/// </summary>
public class make_C2107_Balance_CommitFight
{
    public static NetworkPacket Make(core.ProtoEnum.FightResult result, List<core.FightCheck.data> checks, core.FightReviewInfo.data review)
    {
        return NetworkPacket.Make(0x21, 0x07, new { result, checks, review });
    }
}
