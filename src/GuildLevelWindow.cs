using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The levels of a guild dungeon, opened once their list has arrived (GuildDungeonMgr, 16/65): one
/// row a level, with its name and the health its monsters have left; a row's click fights the level
/// with the monsters as they are (the dungeon bus message 19).
/// </summary>
public class GuildLevelWindow : ScreenWindow<GuildLevelWindow>
{
    RowList rows;

    public GuildLevelWindow() : base(ToggleWindow.GuildLevel)
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        rows = new RowList(uiPrefab, "UIGrid/Prefab_Level");
    }

    public void OpenGuildLevel(int _refID)
    {
        OpenScreen();
        rows.Clear();
        foreach (KeyValuePair<int, List<GuildLevelMobInfo>> level in PluginSingleton<GuildDungeonMgr>.Instance.levelMobList)
        {
            int levelId = level.Key;
            List<GuildLevelMobInfo> mobs = level.Value;
            int curHp = 0, maxHp = 0;
            foreach (GuildLevelMobInfo mob in mobs)
            {
                curHp += mob.curHp;
                maxHp += mob.maxHp;
            }
            GameObject row = rows.AddRow();
            row.GetChildControl<UILabelEx>("Lbl_Name").text = GameMessage.GetLang(RefLevel.GetRefLevel(levelId).Name);
            row.GetChildControl<UILabelEx>("Lbl_Hp").text = curHp + "/" + maxHp;
            EventDelegate.Set(NGUITools.AddMissingComponent<UIButton>(row).onClick, () => Send.SendMsg((SendType)19, levelId, true, mobs));
        }
    }
}
