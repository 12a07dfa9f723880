using System.Collections.Generic;

/// <summary>
/// A guild-war stronghold: its table rows, who holds it and how many defenders guard it.
/// </summary>
public class StrongHoldInfo
{
    public int id;
    public RefStrongHold strongHold;
    public RefStrongHoldQuality strongHoldQuality;
    public StrongHoldState state;
    public string ownerGuildName = string.Empty;
    public int serverId;
    public int garrisonCount;
    //驻守本据点的玩家
    public List<long> defenderCids = new List<long>();

    public void SetData(core.StrongHold.data _data)
    {
        id = _data.id;
        strongHold = RefStrongHold.GetRef(_data.id);
        strongHoldQuality = RefStrongHoldQuality.GetRef(_data.quality);
        state = (StrongHoldState)_data.state;
        ownerGuildName = _data.ownerGuildName;
        serverId = _data.serverId;
        garrisonCount = _data.defenderCids.Count;
        defenderCids = _data.defenderCids;
    }
}
