/*
 * Drives the honor arena rank window, which shows the current or last season ranking in a
 * scrolling list, the player the user has invested in, today's remaining praises and the voting
 * countdown. OpenWnd sends a rank-list request for the honor or low-level arena before opening.
 * Handlers registered in OnPreOpen and removed in OnPreClose take the replies, swap in the
 * matching lists from HonorArenaMgr and redraw whichever tab is selected. The static isCurInfo
 * tells each row which season is on screen, and a one-second timer keeps the countdown text
 * current.
 */
using System.Collections.Generic;
using CrystalNetClient;
using UnityEngine;

/// <summary>
/// 荣耀比武排名窗口
/// </summary>
public class HonorArenaRankWindow : BaseWindowWrapper<HonorArenaRankWindow>
{
    UIToggle tgeCurrent;
    UIToggle tgeLast;
    UIButton btnClose;
    UILabel lblTodayPariseTime;

    UILabel lblRank;
    UILabel lblBattleScore;
    UILabel lblReward;
    UILabel lblPariseTip;
    UIPlayerGroup playerGroup = new UIPlayerGroup();
    UIWidget widgetInvestPlayer;

    List<HonorArenaRankProxy> proxyList = new List<HonorArenaRankProxy>();

    protected override void OnInitUIControlLogic()
    {
        tgeCurrent = uiPrefab.GetChildControl<UIToggle>("Tge_Current");
        tgeLast = uiPrefab.GetChildControl<UIToggle>("Tge_Last");
        btnClose = uiPrefab.GetChildControl<UIButton>("Btn_Out");
        lblTodayPariseTime = uiPrefab.GetChildControl<UILabel>("Lbl_PraiseTodayTime");
        playerGroup.InitGroup(uiPrefab.GetChildControl<Transform>("Vote/Prefab_PlayerGroup").gameObject);

        lblBattleScore = uiPrefab.GetChildControl<UILabel>("Vote/Lbl_BattleForce");
        lblRank = uiPrefab.GetChildControl<UILabel>("Vote/Lbl_Ranking");
        lblReward = uiPrefab.GetChildControl<UILabel>("Vote/Lbl_Valve");
        lblPariseTip = uiPrefab.GetChildControl<UILabel>("Lbl_Ifno");
        widgetInvestPlayer = uiPrefab.GetChildControl<UIWidget>("Vote");
        proxyList.Clear();

        EventDelegate.Set(btnClose.onClick, DoClose);
        // Each toggle rebuilds the list from its own season; curList and lastList hold whatever
        // the latest reply put there, so after a low-level reply they point at the low-level
        // lists.
        EventDelegate.Set(tgeCurrent.onChange, () =>
        {
            RefreshList(curList, true);
        });
        EventDelegate.Set(tgeLast.onChange, () =>
        {
            RefreshList(lastList, false);
        });
        rankListView.Init(uiPrefab.GetChildControl<UIPanel>("UISv_RankList/Panel"));
        subUIPanels.Add(rankListView.listPanel);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        // Each registration here is undone one-for-one in OnPreClose; without that, a closed
        // window would stay subscribed to replies and timer ticks.
        ProtolHandler.Instance.RegisterHandler((int)EGameType.Activity, (int)EActivityMsg.GetGloryArenaRankList, GetGloryArenaRankList, false);
        ProtolHandler.Instance.RegisterHandler((int)EGameType.Activity, (int)EActivityMsg.GloryArenaLike, GloryArenaLike, false);
        ProtolHandler.Instance.RegisterHandler((int)EGameType.Activity, (int)EActivityMsg.GloryArenaInvest, GloryArenaInvest, false);
        ProtolHandler.Instance.RegisterHandler((int)EGameType_Level_Low.Activity, (int)EActivityMsg_Level_Low.GloryArenaRankList, S1920_LowGloryArena_GloryArenaRankList, false);
        OnTimeMsg.RegisterMsg(OnTimeMsgType.ONE_SECOND, RefreshRestTime);
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        ProtolHandler.Instance.UnregisterHandler((int)EGameType.Activity, (int)EActivityMsg.GetGloryArenaRankList, GetGloryArenaRankList);
        ProtolHandler.Instance.UnregisterHandler((int)EGameType.Activity, (int)EActivityMsg.GloryArenaLike, GloryArenaLike);
        ProtolHandler.Instance.UnregisterHandler((int)EGameType.Activity, (int)EActivityMsg.GloryArenaInvest, GloryArenaInvest);
        ProtolHandler.Instance.UnregisterHandler((int)EGameType_Level_Low.Activity, (int)EActivityMsg_Level_Low.GloryArenaRankList, S1920_LowGloryArena_GloryArenaRankList);
        OnTimeMsg.UnregisterMsg(OnTimeMsgType.ONE_SECOND, RefreshRestTime);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        Refresh();
        // Selects the current-season tab as the default each time the window opens.
        tgeCurrent.value = true;
    }

    public void OpenWnd(int gloryArenaType)
    {
        // Only these two arena types send a request; any other value opens the window with the
        // lists already held.
        if (gloryArenaType == (int)GloryArenaType.Honor)
        {
            HonorArenaMgr.Instance.SendGetGloryArenaRankList();
        }
        else if (gloryArenaType == (int)GloryArenaType.LowLevel)
        {
            HonorArenaMgr.Instance.Send_C1920_LowGloryArena_GetRankList();
        }

        DoOpen();
    }

    void Refresh()
    {
        // A cid of 0 stands for no invested player; then only the voting tip is shown, otherwise
        // the invested player's panel replaces it.
        lblPariseTip.gameObject.SetActive(HonorArenaMgr.Instance.investPlayerInfo.cid == 0);
        widgetInvestPlayer.gameObject.SetActive(!(HonorArenaMgr.Instance.investPlayerInfo.cid == 0));

        RefreshPraiseTime();
        RefreshRestTime();

        if (HonorArenaMgr.Instance.investPlayerInfo.cid == 0)
        {
            return;
        }

        playerGroup.SetGroupValue(HonorArenaMgr.Instance.investPlayerInfo);
        // The header portrait has its click handlers removed, so it is display only.
        playerGroup.groupButton.onClick.Clear();

        lblRank.text = RefLanguage.GetLang("$Win_Activity_FristLevel_Rank2") + HonorArenaMgr.Instance.investPlayerInfo.ranking;
        lblBattleScore.text =RefLanguage.GetLang("$Win_CardTips_Power") + HonorArenaMgr.Instance.investPlayerInfo.fightPower.ToString();
        lblReward.text = RefLanguage.GetLang("HonorAreanRankReward") + HonorArenaMgr.Instance.investReward;
    }

    void RefreshPraiseTime()
    {
        if (!HonorArenaMgr.Instance.NowBegin())
        {
            lblTodayPariseTime.text = string.Empty;
            return;
        }

        // When no praises are left, the count is prefixed with the red color code, e.g. 0 becomes
        // RedColor + "0"; any other count is shown plain.
        lblTodayPariseTime.text
            = string.Format(RefLanguage.GetLang("HonorArenaTodayPariseTime"),
            (HonorArenaMgr.Instance.todayPariseTime == 0 ? GeneralDefine.Instance.RedColor : string.Empty)
            + HonorArenaMgr.Instance.todayPariseTime);
    }

    void RefreshRestTime(params object[] _objs)
    {
        // The countdown matters only while the tip is visible, which is while no player is
        // invested.
        if (!lblPariseTip.gameObject.activeSelf)
        {
            return;
        }

        if (!HonorArenaMgr.Instance.NowBegin())
        {
            lblPariseTip.text = RefLanguage.GetLang("HonorVoteWait");
            return;
        }

        // Example: an invest deadline 90 seconds after server time gives restSeconds 90 and the
        // HonorVoteLimit text plus the formatted time; at or past the deadline the text switches
        // to HonorVoteEnd.
        int restSeconds = (int)HonorArenaMgr.Instance.investTime.Subtract(VersionMgr.Instance.serverNow).TotalSeconds;

        if (restSeconds <= 0)
        {
            lblPariseTip.text = RefLanguage.GetLang("HonorVoteEnd");
        }
        else
        {
            lblPariseTip.text = RefLanguage.GetLang("HonorVoteLimit") + TimeUtil.SecondsToTime_Twe(restSeconds);
        }
    }

    HonorRankList rankListView = new HonorRankList();
    /// <summary>
    /// These start out as the honor arena lists; the reply handlers reassign them.
    /// </summary>
    List<ArenaOpponentInfo> curList = HonorArenaMgr.Instance.curRankList;
    List<ArenaOpponentInfo> lastList = HonorArenaMgr.Instance.lastRankList;
    public static bool isCurInfo = false; //列表中是否是本赛季数据
    void RefreshList(List<ArenaOpponentInfo> list, bool isCur)
    {
        // isCurInfo keeps only the tab choice, which rows check before opening a defense team. The
        // flag handed to the list also needs the season to have begun, so on the current tab
        // before the start isCurInfo is true but every praise and vote button stays disabled.
        isCurInfo = isCur;
        isCur = isCur && HonorArenaMgr.Instance.NowBegin();
        rankListView.RefreshListView(list, isCur);
    }

    void GetGloryArenaRankList(NetworkPacket _msg)
    {
        curList = HonorArenaMgr.Instance.curRankList;
        lastList = HonorArenaMgr.Instance.lastRankList;

        // If the last-season tab is selected it keeps its view; otherwise the current season is
        // redrawn with the fresh data.
        if (tgeLast.value != false)
        {
            RefreshList(lastList, false);
        }
        else
        {
            RefreshList(curList, true);
        }
        Refresh();
    }

    /// <summary>
    /// A praise changes counts but not the invested player, so only the list and the praise counter
    /// are redrawn.
    /// </summary>
    void GloryArenaLike(NetworkPacket _msg)
    {
        if (tgeLast.value != false)
        {
            RefreshList(lastList, false);
        }
        else
        {
            RefreshList(curList, true);
        }
        RefreshPraiseTime();
    }

    /// <summary>
    /// Investing changes the invested player, so the header panel and voting tip are redrawn as
    /// well.
    /// </summary>
    void GloryArenaInvest(NetworkPacket _msg)
    {
        if (tgeLast.value != false)
        {
            RefreshList(lastList, false);
        }
        else
        {
            RefreshList(curList, true);
        }
        Refresh();
    }

    void S1920_LowGloryArena_GloryArenaRankList(NetworkPacket _msg)
    {
        // A low-level reply points both lists at the manager's lower-tier rankings; an honor reply
        // points them back.
        curList = HonorArenaMgr.Instance.curLowerRankList;
        lastList = HonorArenaMgr.Instance.lastLowerRankList;

        if (tgeLast.value != false)
        {
            RefreshList(lastList, false);
        }
        else
        {
            RefreshList(curList, true);
        }
        Refresh();
    }
}
