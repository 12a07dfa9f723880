/// <summary>
/// The signed-in player: who they are (id, name, portrait and border), their team level and
/// experience, their money and the counters the resource bar shows. PlayerInforMgr keeps the one
/// instance and updates it from the role list and the player notices.
/// </summary>
public class PlayerInfo
{
    public long id;
    public string name = string.Empty;
    public int iconId;
    public int borderId;
    public int teamLevel;
    public int exp;
    public int money;
    public int crystal;
    public int platinum;
    public int activity;
    public int skillPoint;
    public int tdActivity;
    public bool worldBossAutoFight;
    /// <summary>
    /// The player's VIP level row (level 0 until the VIP notice says otherwise).
    /// </summary>
    public RefVIP vipLevel;

    public PlayerInfo()
    {
        vipLevel = RefVIP.GetRefVIPInfo(0) ?? new RefVIP();
    }

    /// <summary>
    /// Takes a role of the role list.
    /// </summary>
    public void SetData(core.RoleInfo.data _data)
    {
        id = _data.id;
        name = _data.name;
        teamLevel = _data.teamLevel;
        exp = _data.exp;
        money = _data.money;
        crystal = _data.crystal;
        platinum = _data.platinum;
        activity = _data.activity;
        skillPoint = _data.skillPoint;
        tdActivity = _data.tdActivity;
        iconId = _data.iconId;
        borderId = _data.borderId;
        worldBossAutoFight = _data.worldBossAutoFight;
        SetVipLevel(_data.vipLevel);
    }

    public void SetVipLevel(int _vipLevel)
    {
        vipLevel = RefVIP.GetRefVIPInfo(_vipLevel) ?? vipLevel;
    }
}
