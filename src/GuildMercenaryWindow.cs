using CrystalNetClient;
using UnityEngine;

/// <summary>
/// The guild's hire list (17/48, asked for as the window opens): the cards the player lends and the
/// cards guild mates lend, by name and level (GuildMercenaryMgr holds them).
/// </summary>
public class GuildMercenaryWindow : PopupWindow<GuildMercenaryWindow>
{
    WrapCardListViewer<UIChangeTeamGroup> cardListView = new WrapCardListViewer<UIChangeTeamGroup>();

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        cardListView.Init(uiPrefab.GetChildControl<UIPanel>("UISv_CardList/Panel"));
        cardListView.viewCardType = OwnCardType.AllCard;
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(17, 48, OnMercenaryList);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        cardListView.RefreshListView();
    }

    protected override void OnPreClose()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(17, 48, OnMercenaryList);
        base.OnPreClose();
    }

    void OnMercenaryList(NetworkPacket _msg)
    {
        cardListView.RefreshListView();
    }
}
