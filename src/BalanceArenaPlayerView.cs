/*
 * Fills one opponent entry in the balance arena list. Init must run first, because it finds every
 * child widget by path and binds the fight and look buttons. OnSetData then copies a
 * BalanceArenaInfo into those labels and rebuilds the 3D model preview. The opponent's cid is the
 * only state that the data side and the button handlers share. OnFight checks the day and week
 * settlement states and then the remaining free challenges before it requests the opponent's team.
 */
using UnityEngine;
public class BalanceArenaPlayerView
{
    private UILabel lblName;
    private UILabel lblWinPre;
    private UITexture avatar;
    private UILabel lblRank;
    private UILabel lblServer;
    private UIButton btnGo;
    private UILabel lblCangetScore;
    private UIButton btnLook;
    private UILabel lblCoin;
    public GameObject avatarControl;
    private ModelPreview preview;
    private long cid;

    public void Init(GameObject obj)
    {
        lblName = obj.GetChildControl<UILabel>("Lbl_Name");
        lblWinPre = obj.GetChildControl<UILabel>("Lbl_WinPre");
        avatar = obj.GetChildControl<UITexture>("avatar");
        // The same "avatar" child is also kept as a GameObject so that click and drag listeners
        // can be attached to it.
        avatarControl = obj.GetChildControl<Transform>("avatar").gameObject;
        lblRank = obj.GetChildControl<UILabel>("Lbl_Rank");
        lblServer = obj.GetChildControl<UILabel>("Lbl_Server");
        btnGo = obj.GetChildControl<UIButton>("Btn_Go");
        lblCangetScore = obj.GetChildControl<UILabel>("Spt_Tip/Lbl_Num");
        btnLook = obj.GetChildControl<UIButton>("Btn_Lock");
        lblCoin = obj.GetChildControl<UILabel>("Lbl_Num");
        EventDelegate.Set(btnGo.onClick, OnFight);
        EventDelegate.Set(btnLook.onClick, OnLook);
    }
    public void OnSetData(BalanceArenaInfo _info)
    {
        if (_info == null)
            return;
        cid = _info.cid;
        lblName.text = _info.name.ToString();
        // The percentage is computed in integers before it becomes a float, so 2 wins and 1 loss
        // give 200/3 = 66, not 66.67; with no games played it shows 50.
        float a = (_info.winTime + _info.loseTime == 0) ? 50 : (_info.winTime * 100 / (_info.winTime + _info.loseTime));
        lblWinPre.text = a + "%";
        lblRank.text = _info.ranking.ToString();
        // An empty server name from LoginMgr falls back to the localized default server name.
        lblServer.text = Singleton<LoginMgr>.Instance.GetIdAndServerName(_info.serverId).Equals(string.Empty) ? GameMessage.GetLang("balanceArenaDefaultServerName") :
                    Singleton<LoginMgr>.Instance.GetIdAndServerName(_info.serverId);
        lblCoin.text = _info.canGetCoin.ToString();

        // Without an avatar texture the method stops here, so the score label and the preview are
        // left unchanged.
        if (avatar == null)
            return;
        // A zero leader id is only logged, and the lookup below still runs with it.
        if (_info.cardIDList[0] == 0)
        {
            Debug.LogError("找不到队长卡，用临时卡牌展示");
        }
        int _balanceCardID = RefBalanceCard.GetBalanceCard(_info.cardIDList[0]).CardId;
        // A balance card whose CardId is 0 is replaced by the honor room's default card id.
        int _teamID = _balanceCardID == 0 ? PluginSingleton<GeneralDefine>.Instance.HonorRoomDefaultCardId : _balanceCardID;
        RefCard refcard = RefCard.GetCardData(_teamID);
        // When no card data exists, lblCangetScore keeps its previous text.
        if (refcard == null)
            return;
        lblCangetScore.text = _info.canGetScore.ToString();
        // The old preview is destroyed before a new one is created, so calling OnSetData again
        // does not stack models. Setting preview to null means a failed creation leaves no stale
        // reference.
        ModelPreviewManager.Instance.DestroyModelPreview(preview, avatar.gameObject, avatar);
        preview = null;
        preview = ModelPreviewManager.Instance.CreateModelPreview(refcard, avatar);
        if (preview != null)
        {
            // The handlers are assigned rather than added, so only the current preview receives
            // clicks and drags.
            UIEventListener.Get(avatarControl).onClick = preview.ClickAvatar;
            UIEventListener.Get(avatarControl).onDrag = preview.DragAvatar;
        }
    }
    private void OnFight()
    {
        if (PluginSingleton<BalanceArenaMgr>.Instance.statue.IsInDayAccount())
        {
            GameMessage.ShowMessage("Balance_Truce");
            return;
        }
        if(PluginSingleton<BalanceArenaMgr>.Instance.statue.IsInWeekAccount())
        {
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("Balance_WeekBreak"), () => BaseWindowWrapper<BalanceArenaWindow>.instance.OnReturn());
            return;
        }

        RefVIP refvip = RefVIP.GetRefVIPInfo(PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo().VIPLevel);
        // Free challenges equal the VIP daily count plus today's extra free count minus today's
        // challenges. For example, 5 + 2 − 6 = 1 allows a fight, and 0 or less opens the buy-times
        // flow.
        int free = refvip.DailyBalanceFightCount + PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.TODAY_BALANCE_ARENA_FREE_COUNT) - PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.TODAY_BALANCE_ARENA_CHALLENGE_COUNT);
        if (free > 0)
        {
            PluginSingleton<BalanceArenaMgr>.Instance.OnC2103_Balance_TeamInfo(cid);
            BaseWindowWrapper<BalanceArenaAttackWindow>.instance.OpenTeamWindow(cid, BalanceOpponentType.Enermy);
        }
        else
        {
            BaseWindowWrapper<BalanceArenaWindow>.instance.OnBuyChallengeTimes();
        }
    }
    private void OnLook()
    {
        // The opponent's team is looked up by the cid that OnSetData stored.
        BaseWindowWrapper<BalanceArenaOtherTeamWindow>.instance.OpenWnd(PluginSingleton<BalanceArenaMgr>.Instance.otherThreeTeamInfoList[cid]);
    }

}
