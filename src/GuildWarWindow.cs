/*
 * Lists the guild war strongholds from GuildWarMgr's cache and turns a row click into a plunder
 * preparation request. Server notices are handled only between OnPreOpen and OnPreClose. Notice
 * 10/16 redraws the rows. Notice 10/51 opens the preparation for the stronghold last clicked, and
 * prepareId carries that id from the click to the reply.
 */
using CrystalNetClient;
using UnityEngine;

/// <summary>
/// The guild war screen, opened beside the resource bar: one row a stronghold (its name, the guild
/// holding it and how many guard it). A row asks for the stronghold's plunder preparation and, once
/// it has arrived, opens the stronghold (GuildPlunderPrepareWindow.OpenPlunderPrepare).
/// </summary>
public class GuildWarWindow : ScreenWindow<GuildWarWindow>
{
    RowList rows;
    /// <summary>
    /// Id of the stronghold whose row was clicked last; if two rows are clicked before a reply
    /// arrives, the reply opens the later one.
    /// </summary>
    int prepareId;

    public GuildWarWindow() : base(ToggleWindow.GuildWarPveResult)
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        rows = new RowList(uiPrefab, "UIGrid/Prefab_StrongHold");
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(10, 16, RefreshStrongHolds);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(10, 51, OpenPlunderPrepare);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        // Draws from what GuildWarMgr already holds, without waiting for a 10/16 notice; the
        // packet argument is never read.
        RefreshStrongHolds(null);
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(10, 16, RefreshStrongHolds);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(10, 51, OpenPlunderPrepare);
    }

    private void RefreshStrongHolds(NetworkPacket _msg)
    {
        rows.Clear();
        foreach (StrongHoldInfo info in PluginSingleton<GuildWarMgr>.Instance.strongHolds.Values)
        {
            // Copied into a local for each row, so each click handler keeps its own stronghold id.
            int id = info.id;
            GameObject row = rows.AddRow();
            row.GetChildControl<UILabelEx>("Lbl_Name").text = info.strongHold.GetName();
            // An empty stronghold shows no owner; otherwise the guild name is followed by the
            // server number, e.g. guild A on server number 12 shows "A(12)".
            row.GetChildControl<UILabelEx>("Lbl_Owner").text = info.state == StrongHoldState.IsEmpty ? string.Empty
                : string.Format("{0}({1})", info.ownerGuildName, Singleton<LoginMgr>.Instance.GetServerNumber(info.serverId));
            row.GetChildControl<UILabelEx>("Lbl_Defend").text = GameMessage.GetLang("GuildWar_Garrison", info.garrisonCount);
            // Set replaces any earlier click handler on the row, and AddMissingComponent adds a
            // UIButton only when the row has none.
            EventDelegate.Set(NGUITools.AddMissingComponent<UIButton>(row).onClick, () =>
            {
                prepareId = id;
                PluginSingleton<GuildWarMgr>.Instance.Send_PlunderPrepare(id);
            });
        }
    }

    private void OpenPlunderPrepare(NetworkPacket _msg)
    {
        BaseWindowWrapper<GuildPlunderPrepareWindow>.instance.OpenPlunderPrepare(prepareId);
    }
}
