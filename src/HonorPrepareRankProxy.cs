/*
 * Drives one row of the honor arena opponent list, wrapped around a prefab instance that
 * HonorArenaWindow creates. SetData fills the rank, rank icon and power, and chooses between the
 * challenge and exchange buttons. The challenge button's enabled state is then set separately by
 * SetChallengeState, which the window calls as the cooldown changes. Pressing the player group
 * shows the opponent's defense team tooltip. Challenging opens the team window, or offers to buy
 * fights when none are left. Both actions query the server and retry once if the opponent's data
 * is not cached.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;

public class HonorPrepareRankProxy : UIGroup
{
    private UILabel lblRank;
    private UISprite sptRank;
    private UILabel lblBattleScore;
    private UIButtonEx btnChallenge;
    private UIButton btnExchange;

    private ArenaOpponentInfo info;

    private UIPlayerGroup playerGroup = new UIPlayerGroup();

    public HonorPrepareRankProxy(GameObject _go)
    {
        parent = _go;
        lblRank = parent.GetChildControl<UILabel>("Lbl_Ranking");
        sptRank = parent.GetChildControl<UISprite>("Lbl_Ranking/Spt_Ranking");
        lblBattleScore = parent.GetChildControl<UILabel>("Lbl_Power");
        btnChallenge = parent.GetChildControl<UIButtonEx>("Btn_Challenge");
        btnExchange = parent.GetChildControl<UIButton>("Btn_Exchange");

        playerGroup.InitGroup(parent.GetChildControl<Transform>("Prefab_PlayerGroup").gameObject);

        EventDelegate.Set(btnChallenge.onClick, OnChallengeClick);
        EventDelegate.Set(btnExchange.onClick, OnExchangeClick);

        EventDelegate.Add(playerGroup.groupButton.onPress, ViewOpponentTeam);
        EventDelegate.Add(playerGroup.groupButton.onRelease, HideTeamTips);
    }

    public void SetData(ArenaOpponentInfo _info, bool _enableChallenge)
    {
        Show(true);
        info = _info;
        // Ranks 1 to 3 are shown only by their own icon, with a blank label; other ranks get a
        // rank string over a shared background.
        lblRank.text = info.ranking <= 3 ? string.Empty : GeneralDefine.GetRankString(info.ranking);
        RefIcon.SetSprite(sptRank, info.ranking <= 3 ? ArenaMgr.ArenaRankIcon[info.ranking] : "ArenaRankBg");
        RefreshBattlePower();
        bool result = true;
        // Opponents at or above GloryArena_FightLimitStart can be challenged only if they are
        // within GloryArena_FightRankLimit places of the player. For example, with player rank 20
        // and a limit of 10, 20 - 10 = 10 < ranking allows rank 11 and below but not rank 10.
        // Lower-ranked opponents are always allowed.
        if (info.ranking <= PluginSingleton<GeneralDefine>.Instance.GloryArena_FightLimitStart)
        {
            result = Singleton<HonorArenaMgr>.Instance.arenaPlayerInfo.rank - PluginSingleton<GeneralDefine>.Instance.GloryArena_FightRankLimit < info.ranking;
        }
        else
        {
            result = true;
        }
        // The player's own row never shows a challenge button; it shows the exchange button
        // instead.
        btnChallenge.gameObject.SetActive(result && !info.isSelf);
        btnExchange.gameObject.SetActive(info.isSelf);
        playerGroup.SetGroupValue(info);
        // Clicks on the group button are cleared; only the press and release delegates added in
        // the constructor act on it.
        playerGroup.groupButton.onClick.Clear();
        // Adding 100000 gives names of equal length, so alphabetical order matches rank order; for
        // example, ranking 7 becomes "100007".
        parent.name = (100000 + info.ranking).ToString();
        SetChallengeState(_enableChallenge);
    }

    public void RefreshBattlePower()
    {
        // The player's own row shows the live power of their defense team; other rows show the
        // power sent with the opponent data.
        int bp = info.isSelf ? PluginSingleton<CardTeamMgr>.Instance.honorDefenseTeam.GetTeamPower() : info.fightPower;
        lblBattleScore.text = bp.ToString();
    }

    public void SetChallengeState(bool enable)
    {
        btnChallenge.isEnabled = enable;
    }

    private void ViewOpponentTeam()
    {
        CardTeamData data = Singleton<OtherPlayerMgr>.Instance.GetCardTeamData(info.serverId, info.cid, TeamType.HONOR_DEFENSE);
        var other = Singleton<OtherPlayerMgr>.Instance.GetArenaInfo(info.serverId, info.cid);
        // The tooltip needs both the cached team and the arena info; if either is missing, the
        // player data is queried.
        if (data != null && other != null)
        {
            Singleton<TeamToolTips>.Instance.ShowTeamTips(playerGroup.parent, UIWidget.Pivot.Top, data, other);
        }
        else
        {
            Singleton<OtherPlayerMgr>.Instance.Send_QueryOtherPlayerInfo(info.serverId, info.cid, TeamType.HONOR_DEFENSE);
            // This one-shot callback runs ViewOpponentTeam again when the query answers.
            // HideTeamTips removes it, so a release before the answer keeps the tooltip from
            // appearing.
            EventDelegate.Add(Singleton<OtherPlayerMgr>.Instance.GetPlayerInfoCall, ViewOpponentTeam, true);
        }
    }

    private void HideTeamTips()
    {
        Singleton<TeamToolTips>.Instance.HideToolTips();
        EventDelegate.Remove(Singleton<OtherPlayerMgr>.Instance.GetPlayerInfoCall, ViewOpponentTeam);
    }

    public void Show(bool isShow)
    {
        parent.SetActive(isShow);
    }

    private void OnChallengeClick()
    {
        // With no fights left, the buy flow runs instead of opening the team window.
        if (Singleton<HonorArenaMgr>.Instance.arenaPlayerInfo.fightTimes == 0)
        {  
            int sec = (int)Singleton<HonorArenaMgr>.Instance.fightCDTime.Subtract(PluginSingleton<VersionMgr>.Instance.serverNow).TotalSeconds;
            var isIntense = Singleton<HonorArenaMgr>.Instance.arenaInfo.switchtime - PluginSingleton<GeneralDefine>.Instance.GloryArenaIntenseTime < 0;
            // During the intense phase, buying is blocked and only a message is shown.
            if (isIntense)
            {
                GameMessage.ShowMessage("World_FightInIntense");
                return;
            }
            int curTimes = Singleton<HonorArenaMgr>.Instance.arenaPlayerInfo.buyFightTimes;
            // The price is looked up by how many fight purchases have already been made.
            int price = RefCrystalPrice.GetRefCrystalPrice(curTimes).BuyGloryArenaFight;
            Session.ShowTooltip1(string.Format(RefLanguage.GetLang("HonorFightTimeBuyTip"), price, PluginSingleton<GeneralDefine>.Instance.GloryArena_BuyFightTimes), delegate ()
            {
                if (ItemMgr.CheckItemCount(PrizeType.Crystal, price))
                {
                    Singleton<HonorArenaMgr>.Instance.SendBuyGloryArenaFightTimes();

                }
            }, () => { }, false);
            return;
        }
        TryOpenTeamWindow();
    }

    private void TryOpenTeamWindow()
    {
        CardTeamData data = Singleton<OtherPlayerMgr>.Instance.GetCardTeamData(info.serverId, info.cid, TeamType.HONOR_DEFENSE);
        if (data != null)
        {
            // The arena tier must be set on the team window before OpenTeamWindow uses it.
            BaseWindowWrapper<CardTeamWindow>.instance.gloryArenaType = (GloryArenaType)Singleton<HonorArenaMgr>.Instance.arenaInfo.arenaType;
            BaseWindowWrapper<CardTeamWindow>.instance.OpenTeamWindow(TeamType.HonorAttackTeam, data, info);
        }
        else
        {
            Singleton<OtherPlayerMgr>.Instance.Send_QueryOtherPlayerInfo(info.serverId, info.cid, TeamType.HONOR_DEFENSE);
            // Same one-shot retry as for the tooltip: the window opens once the opponent's team
            // data arrives.
            EventDelegate.Add(Singleton<OtherPlayerMgr>.Instance.GetPlayerInfoCall, TryOpenTeamWindow, true);
        }
    }

    private void OnExchangeClick()
    {
        // Opens the player's own defense team for editing, with no card filter.
        BaseWindowWrapper<CardTeamWindow>.instance.OpenTeamWindow(TeamType.HONOR_DEFENSE, (Predicate<CardInfo>)null);
    }
}
