/*
 * Lists guilds from GuildMgr.guildRankList in a scroll table. Rows are cloned from a hidden
 * template on demand and kept in rankListView; each refresh reuses existing rows in order, fills
 * them, and hides any rows beyond the current list length.
 */
using c2g;
using Config;
using CrystalNetClient;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 工会排行榜.
/// </summary>
public class GuildRankWindow : BaseWindowWrapper<GuildRankWindow>
{
    #region 私有属性

    private UIButton buttonClose;       // 关闭按钮.
    private UITable listGrid;           // 列表Grid.
    private UIPanel listPanel;          // 滚动条敏感区.
    private GameObject rankGroup;       // 排行组件.
    private List<RankGroup> rankListView = new List<RankGroup>(); // 排行榜列表.

    #endregion

    #region 重写方法

    /// <summary>
    /// 初始化UI控制部分.
    /// </summary>
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        // 关闭按钮.
        buttonClose = uiPrefab.GetChildControl<UIButton>("Btn_Return");
        // The close button shares the window's OnReturn path.
        EventDelegate.Add(buttonClose.onClick, OnReturn);

        // Starts with no pooled rows; RefreshRank builds them.
        rankListView.Clear();
        listPanel = uiPrefab.GetChildControl<UIPanel>("UISv_RankList/Panel");
        listGrid = uiPrefab.GetChildControl<UITable>("UISv_RankList/Panel/UIGrid");
        rankGroup = uiPrefab.GetChildControl<Transform>("Group_Rank").gameObject;
        // Hidden template; clones are added under listGrid.
        rankGroup.SetActive(false);

        // 注册子面板.
        subUIPanels.Add(listPanel);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
    }

    /// <summary>
    /// 界面开启.
    /// </summary>
    protected override void OnOpen()
    {
        base.OnOpen();
        // Rebuilds rows from the cached list each time the window opens.
        RefreshRank();
    }

    /// <summary>
    /// 注销事件.
    /// </summary>
    protected override void OnPreClose()
    {
        base.OnPreClose();
    }

    /// <summary>
    /// 界面关闭.
    /// </summary>
    protected override void OnClose()
    {
        base.OnClose();
    }
    #endregion

    #region 私有方法

    // 刷新排行榜
    private void RefreshRank()
    {
        // Grows the pool only when the list is longer than it, then fills row i with entry i.
        for (int i = 0, imax = PluginSingleton<GuildMgr>.Instance.guildRankList.Count; i < imax; ++i)
        {
            if (rankListView.Count <= i)
            {
                RankGroup group = new RankGroup();
                GameObject rankObj = NGUITools.AddChild(listGrid.gameObject, rankGroup);
                group.InitGroup(rankObj);
                rankListView.Add(group);
            }
            rankListView[i].SetGroupValue(PluginSingleton<GuildMgr>.Instance.guildRankList[i]);
        }
        // Hides leftover rows, e.g. 5 pooled rows and 3 guilds leaves rows 3 and 4 cleared and
        // inactive.
        for (int i = PluginSingleton<GuildMgr>.Instance.guildRankList.Count, imax = rankListView.Count; i < imax; i++)
        {
            rankListView[i].SetGroupValue(null);
        }
        // Repositions the table after all rows are set.
        listGrid.Reposition();
    }

    #endregion

    #region 监听
    #endregion

    #region 组合类

    /// <summary>
    /// One rank row; sid is kept from the shown guild and set to 0 for an empty row.
    /// </summary>
    public class RankGroup : UIGroup
    {
        public long sid;
        private UILabelEx ranking;          // 排名.
        private UISprite sptRanking;
        private UISprite guildIcon;         // 公会图标.
        private UILabelEx guildName;        // 公会名称.
        private UILabelEx guildLevel;       // 公会等级
        private UILabelEx memberCnt;        // 公会成员数量.
        private Guild guild;

        public override void InitGroup(GameObject _parent)
        {
            base.InitGroup(_parent);
            ranking = _parent.GetChildControl<UILabelEx>("Lbl_Ranking");
            sptRanking = _parent.GetChildControl<UISprite>("Lbl_Ranking/Spt_Ranking");
            guildIcon = _parent.GetChildControl<UISprite>("Spt_Icon");
            guildName = _parent.GetChildControl<UILabelEx>("Lbl_PlayerName");
            guildLevel = _parent.GetChildControl<UILabelEx>("Lbl_RankInfor");
            memberCnt = _parent.GetChildControl<UILabelEx>("Lbl_GuildMemNum");
        }

        public void SetGroupValue(Guild _guild)
        {
            sid = _guild != null ? _guild.sid : 0;
            parent.SetActive(_guild != null);
            if (_guild == null)
            {
                ClearGroup();
                return;
            }
            guild = _guild;
            // For ranks of 3 or less the number text is empty and a sprite from ArenaRankIcon,
            // indexed by rank, shows instead; higher ranks get text over a plain background.
            ranking.text = guild.rank <= 3 ? string.Empty : GeneralDefine.GetRankString(guild.rank);
            RefIcon.SetSprite(sptRanking, guild.rank <= 3 ? ArenaMgr.ArenaRankIcon[guild.rank] : "ArenaRankBg");
            RefIcon.SetGuildIcon(guildIcon, _guild.icon);
            guildName.text = guild.name;
            guildLevel.text = "Lv." + guild.guildLevel.Level;
            // Shows the guild's score over the level's MaxMemberAmount.
            memberCnt.text = string.Format("{0}/{1}", _guild.score, guild.guildLevel.MaxMemberAmount);
        }
    }

    #endregion
}
