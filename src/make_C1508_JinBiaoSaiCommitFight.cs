using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Request 21/8 to the game server: send it through Launch.session.
/// </summary>
public class make_C1508_JinBiaoSaiCommitFight
{
    public static NetworkPacket Make(core.ProtoEnum.FightResult result, List<core.FightCheck.data> checks, core.FightReviewInfo.data review)
    {
        return NetworkPacket.Make(0x15, 0x08, new { result, checks, review });
    }
}
