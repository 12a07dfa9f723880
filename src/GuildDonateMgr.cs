using CrystalNetClient;

/// <summary>
/// The guild's buildings raised by donations (16/x): the PvP and the PvE building level, whose
/// team skill the player's cards get in fights.
/// </summary>
public class GuildDonateMgr : PluginSingleton<GuildDonateMgr>
{
    private RefGuildBuildingLevel pvpBuilding = null;
    private RefGuildBuildingLevel pveBuilding = null;

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(16, 48, S1030_QueryGuildBuildingInfo, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(16, 48, S1030_QueryGuildBuildingInfo);
    }

    /// <summary>
    /// The PvP building's level row, or null without a guild.
    /// </summary>
    public RefGuildBuildingLevel GetPVPAdditionSkillID()
    {
        return PluginSingleton<GuildMgr>.Instance.longGuildId != 0 ? pvpBuilding : null;
    }

    public RefGuildBuildingLevel GetPVEAdditionSkillID()
    {
        return PluginSingleton<GuildMgr>.Instance.longGuildId != 0 ? pveBuilding : null;
    }

    private void S1030_QueryGuildBuildingInfo(NetworkPacket _msg)
    {
        c2g.S_QueryGuildBuildingInfo.data data = _msg.GetPacketData<c2g.S_QueryGuildBuildingInfo.data>();
        pvpBuilding = RefGuildBuildingLevel.GetRef(data.pvpBuildingId);
        pveBuilding = RefGuildBuildingLevel.GetRef(data.pveBuildingId);
    }
}
