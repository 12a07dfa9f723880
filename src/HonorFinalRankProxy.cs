/*
 * Binds one row of the honor arena final-stage ranking: rank, power, win/lose/draw counts, the
 * score those counts earn, and a background for today's result. Pressing the opponent's portrait
 * shows their team tooltip and releasing hides it; the challenge button opens team setup against
 * that opponent. Both paths read cached team data from OtherPlayerMgr. When that data is missing,
 * they ask the server and retry once through a one-shot callback on GetPlayerInfoCall. Row names
 * are rewritten for sorting, so unchallenged opponents come before challenged ones.
 */
using UnityEngine;
public class HonorFinalRankProxy : UIGroup
{
    UILabel lblRank;
    UISprite sptRank;
    UILabel lblBattleScore;
    UILabel lblScore;
    UILabel lblWinNum;
    UILabel lblLoseNum;
    UILabel lblDrawNum;
    UIButtonEx btnChallenge;

    GameObject winBgGo;
    GameObject loseBgGo;
    GameObject drawBgGo;

    ArenaOpponentInfo info;
    UIPlayerGroup playerGroup = new UIPlayerGroup();

    /// <summary>
    /// Unlike the list rows, this row is bound once, in the constructor, to an existing object.
    /// </summary>
    public HonorFinalRankProxy(GameObject _go)
    {
        parent = _go;
        lblRank = parent.GetChildControl<UILabel>("Lbl_Ranking");
        sptRank = parent.GetChildControl<UISprite>("Lbl_Ranking/Spt_Ranking");
        lblBattleScore = parent.GetChildControl<UILabel>("Spt_Info/Lbl_Power");
        lblScore = parent.GetChildControl<UILabel>("Spt_Info/Lbl_Score");
        lblWinNum = parent.GetChildControl<UILabel>("Spt_Info/Lbl_WinNum");
        lblLoseNum = parent.GetChildControl<UILabel>("Spt_Info/Lbl_LoseNum");
        lblDrawNum = parent.GetChildControl<UILabel>("Spt_Info/Lbl_DrawNum");
        btnChallenge = parent.GetChildControl<UIButtonEx>("Btn_Challenge");

        playerGroup.InitGroup((parent.GetChildControl<Transform>("Prefab_PlayerGroup")).gameObject);
        winBgGo = parent.GetChildControl<Transform>("Spt_EndWin").gameObject;
        loseBgGo = parent.GetChildControl<Transform>("Spt_EndLose").gameObject;
        drawBgGo = parent.GetChildControl<Transform>("Spt_EndDraw").gameObject;

        EventDelegate.Set(btnChallenge.onClick, OnChallengeClick);
        EventDelegate.Add(playerGroup.groupButton.onPress, ViewOpponentTeam);
        EventDelegate.Add(playerGroup.groupButton.onRelease, HideTeamTips);
    }

    public void SetData(ArenaOpponentInfo _info)
    {
        Show(true);
        info = _info;

        lblRank.text = info.ranking <= 3 ? string.Empty : GeneralDefine.GetRankString(info.ranking);

        RefIcon.SetSprite(sptRank, info.ranking <= 3 ? ArenaMgr.ArenaRankIcon[info.ranking] : "ArenaRankBg");
        // The rank sprite is hidden from rank 4 on, so only the label shows there.
        sptRank.gameObject.SetActive(info.ranking <= 3);

        int power = info.fightPower;
        lblBattleScore.text = RefLanguage.GetLang("$Win_TeamInfo_Power") + power.ToString();
        playerGroup.SetGroupValue(info);
        playerGroup.groupButton.onClick.Clear();

        //结算界面
        lblWinNum.text = _info.winTime.ToString();
        lblLoseNum.text = _info.loseTime.ToString();
        lblDrawNum.text = _info.drawTime.ToString();
        //结算界面获得的积分
        lblScore.text = string.Format(RefLanguage.GetLang("HonorArenaScore"), _info.winTime * GeneralDefine.Instance.GloryArena_FinalWinScore + _info.drawTime * GeneralDefine.Instance.GloryArena_FinalDrawScore + _info.loseTime * GeneralDefine.Instance.GloryArena_FinalLoseScore);
        // All three backgrounds are reset first, so a reused row never keeps an earlier result.
        winBgGo.SetActive(false);
        loseBgGo.SetActive(false);
        drawBgGo.SetActive(false);
        // Example: rank 7 not yet fought is named 100007 and rank 2 already fought is named
        // 200002, so string order puts 100007 first; ranks below 100000 keep the same digit count,
        // so order within each group follows rank.
        if (!_info.isFightToday)
        {
            parent.name = (100000 + info.ranking).ToString(); //为了排序修改未挑战的名字
            return;
        }

        int _lastFightResult = _info.lastFightResult;
        // 0 is a win, 1 a loss and 2 a draw; any other value leaves all backgrounds hidden.
        switch (_lastFightResult)
        {
            case 0:
                winBgGo.SetActive(true);
                break;
            case 1:
                loseBgGo.SetActive(true);
                break;
            case 2:
                drawBgGo.SetActive(true);
                break;
        }
        parent.name = (200000 + info.ranking).ToString(); //为了排序修改已经挑战的名字
    }

    void ViewOpponentTeam()
    {
        CardTeamData cardTeamData = OtherPlayerMgr.Instance.GetCardTeamData(info.serverId, info.cid, TeamType.Arena, true);
        ArenaInfo arenaInfo = OtherPlayerMgr.Instance.GetArenaInfo(info.serverId, info.cid);
        if (cardTeamData != null && arenaInfo != null)
        {
            TeamToolTips.instance.ShowTeamTips(playerGroup.parent, UIWidget.Pivot.Top, cardTeamData, arenaInfo, false);
        }
        else
        {
            OtherPlayerMgr.Instance.Send_QueryOtherPlayerInfo(info.serverId, info.cid, TeamType.Arena);
            // The true argument makes the callback one-shot: it runs once when player info arrives
            // and re-enters this method to try the tooltip again.
            EventDelegate.Add(OtherPlayerMgr.Instance.GetPlayerInfoCall, ViewOpponentTeam, true);
        }
    }

    void HideTeamTips()
    {
        TeamToolTips.instance.HideToolTips();
        // Removes a pending retry so a reply that arrives after release does not show the tooltip.
        EventDelegate.Remove(OtherPlayerMgr.Instance.GetPlayerInfoCall, ViewOpponentTeam);
    }

    /// <summary>
    /// 显示/隐藏界面
    /// </summary>
    /// <param name="isShow">是否显示</param>
    public void Show(bool isShow)
    {
        parent.gameObject.SetActive(isShow);
    }

    void OnChallengeClick()
    {
        TryOpenTeamWindow();
    }

    void TryOpenTeamWindow()
    {
        var opponentInfo = OtherPlayerMgr.Instance.GetCardTeamData(info.serverId, info.cid, TeamType.Arena, true);
        if (opponentInfo != null)
        {
            // Copies the current arena type into the team window before it opens.
            CardTeamWindow.instance.gloryArenaType = (GloryArenaType)HonorArenaMgr.Instance.arenaInfo.arenaType;
            CardTeamWindow.instance.OpenTeamWindow(TeamType.Arena, opponentInfo, info);
        }
        else
        {
            OtherPlayerMgr.Instance.Send_QueryOtherPlayerInfo(info.serverId, info.cid, TeamType.Arena);
            // Retries once when player info arrives.
            EventDelegate.Add(OtherPlayerMgr.Instance.GetPlayerInfoCall, TryOpenTeamWindow, true);
        }
    }
}
