using UnityEngine;

/// <summary>
/// The guild dungeon: one row a dungeon of the list (GuildDungeonMgr, 16/64), with its name; a row's
/// click opens the dungeon's levels (DefaultOpen.OpenGuildDungeonLevelWindow).
/// </summary>
public class GuildDungeonWindow : PopupWindow<GuildDungeonWindow>
{
    RowList rows;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        rows = new RowList(uiPrefab, "UIGrid/Prefab_Dungeon");
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        rows.Clear();
        foreach (core.GuildDungeonInfo.data dungeon in PluginSingleton<GuildDungeonMgr>.Instance.dungeonList)
        {
            int refId = dungeon.refId;
            GameObject row = rows.AddRow();
            row.GetChildControl<UILabelEx>("Lbl_Name").text = GameMessage.GetLang("GuildDungeon_" + refId);
            EventDelegate.Set(NGUITools.AddMissingComponent<UIButton>(row).onClick, () => DefaultOpen.OpenGuildDungeonLevelWindow(refId));
        }
    }
}
