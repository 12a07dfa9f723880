/*
 * Binds one row of the honor arena rank list. It looks up the row's widgets once, then fills them
 * from an opponent record and enables or masks the praise and vote buttons. HonorRankList calls
 * InitGroup and the two-argument SetData on a recycled row as it scrolls into view; the
 * one-argument SetData fills a row with no buttons. Clicking the portrait opens the opponent's
 * defense team only while the rank window shows the current season, and the buttons pass on to the
 * arena manager or the vote window.
 */
using core.ProtoEnum;
using UnityEngine;

public class HonorArenaRankProxy : UIGroup
{
    UILabel lblRank;
    UISprite sptRank;
    UILabel lblBattleScore;

    UIButton btnPraise;
    UIButton btnVote;
    UISprite sptPraiseMask;
    UISprite sptVoteMask;

    ArenaOpponentInfo info;
    /// <summary>
    /// Set by the two-argument SetData; while false, both buttons stay disabled whatever the
    /// manager state.
    /// </summary>
    bool isCur;

    UIPlayerGroup playerGroup = new UIPlayerGroup();
    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        parent = _parent;
        //解析

        lblRank = parent.GetChildControl<UILabel>("Lbl_Ranking");
        sptRank = parent.GetChildControl<UISprite>("Lbl_Ranking/Spt_Ranking");
        lblBattleScore = parent.GetChildControl<UILabel>("Lbl_BattleForce");
        btnPraise = parent.GetChildControl<UIButton>("Btn_Praise");
        btnVote = parent.GetChildControl<UIButton>("Btn_Vote");
        sptPraiseMask = parent.GetChildControl<UISprite>("Btn_Praise/Spt_Mask");
        sptVoteMask = parent.GetChildControl<UISprite>("Btn_Vote/Spt_Mask");

        playerGroup.InitGroup(parent.GetChildControl<Transform>("Prefab_PlayerGroup").gameObject);

        EventDelegate.Set(btnPraise.onClick, OnPraiseClick);
        EventDelegate.Set(btnVote.onClick, OnVoteClick);
        Show(true);
    }

    public void Show(bool isShow)
    {
        parent.SetActive(isShow);
    }

    public void SetData(ArenaOpponentInfo _info, bool _isCur)
    {
        info = _info;

        // Ranks 1 to 3 get an icon from ArenaMgr.ArenaRankIcon and an empty label; from rank 4 on
        // the label shows the rank text over the plain ArenaRankBg sprite, e.g. rank 5 shows
        // GetRankString(5).
        lblRank.text = info.ranking <= 3 ? string.Empty : GeneralDefine.GetRankString(info.ranking);
        RefIcon.SetSprite(sptRank, info.ranking <= 3 ? ArenaMgr.ArenaRankIcon[info.ranking] : "ArenaRankBg");
        playerGroup.SetGroupValue(_info);
        playerGroup.SetOnClickCall(ClickHandle, false);

        // Marks the row only when both the server id and the cid match the invested player, so the
        // same cid on another server is not marked.
        playerGroup.signSelf.gameObject.SetActive(_info.serverId == HonorArenaMgr.Instance.investPlayerInfo.serverId
            && _info.cid == HonorArenaMgr.Instance.investPlayerInfo.cid);

        lblBattleScore.text = RefLanguage.GetLang("$Win_TeamInfo_Power") + info.fightPower.ToString();
        isCur = _isCur;
        RefreshButtonState();
        Show(true);
    }

    /// <summary>
    /// Unlike the other overload, this leaves the rank sprite, self marker and visibility
    /// untouched, and hides both buttons instead of refreshing their state.
    /// </summary>
    public void SetData(ArenaOpponentInfo _info)
    {
        info = _info;

        lblRank.text = GeneralDefine.GetRankString(info.ranking);
        playerGroup.SetGroupValue(_info);
        playerGroup.SetOnClickCall(ClickHandle, false);
        lblBattleScore.text = RefLanguage.GetLang("$Win_TeamInfo_Power") + info.fightPower.ToString();

        if (btnVote != null)
        {
            btnVote.gameObject.SetActive(false);
        }
        if (btnPraise != null)
        {
            btnPraise.gameObject.SetActive(false);
        }
    }

    void ClickHandle()
    {
        if (HonorArenaMgr.Instance.arenaInfo == null)
        {
            return;
        }

        if (HonorArenaMgr.Instance.arenaInfo.status == GloryArenaStatus.FinalStat)
        {
            return;
        }

        if (!HonorArenaRankWindow.isCurInfo)
        {
            return;
        }
        CheckOtherTeamWindow.instance.OpenAssignTeam(info, TeamType.HONOR_DEFENSE);
    }

    public void RefreshButtonState()
    {
        // Seconds left before the invest deadline, truncated to int; zero or negative means voting
        // has closed.
        int restSeconds = (int)HonorArenaMgr.Instance.investTime.Subtract(VersionMgr.Instance.serverNow).TotalSeconds;
        // Voting needs the current season, no invested player yet (cid 0) and time left; praising
        // needs the current season and at least one praise left today. A mask covers each button
        // while it is disabled.
        btnVote.isEnabled = isCur && HonorArenaMgr.Instance.investPlayerInfo.cid == 0 && restSeconds > 0;

        btnPraise.isEnabled = isCur && HonorArenaMgr.Instance.todayPariseTime > 0;

        sptVoteMask.gameObject.SetActive(!btnVote.isEnabled);
        sptPraiseMask.gameObject.SetActive(!btnPraise.isEnabled);
    }

    void OnPraiseClick()
    {
        HonorArenaMgr.Instance.SendGloryArenaLike(info.serverId, info.cid);
    }

    void OnVoteClick()
    {
        HonorVoteWindow.instance.OpenWindow(info);
    }
}
