using UnityEngine;

/// <summary>
/// The vote for an honor arena contestant: the player, and a vote in gold or in crystal of the
/// most the arena takes (HonorArenaMgr.GoldVoteInfo, CrystalVoteInfo) with the most it can win
/// back. A vote the player cannot pay is not sent.
/// </summary>
public class HonorVoteWindow : PopupWindow<HonorVoteWindow>
{
    private UIPlayerGroup playerGroup = new UIPlayerGroup();
    private UILabel lblGoldCost;
    private UILabel lblGoldReward;
    private UILabel lblCrystalCost;
    private UILabel lblCrystalReward;
    private ArenaOpponentInfo player;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        playerGroup.InitGroup(uiPrefab.GetChildControl<Transform>("Prefab_PlayerGroup").gameObject);
        lblGoldCost = uiPrefab.GetChildControl<UILabel>("Gold/Lbl_Cost");
        lblGoldReward = uiPrefab.GetChildControl<UILabel>("Gold/Lbl_Reward");
        lblCrystalCost = uiPrefab.GetChildControl<UILabel>("Crystal/Lbl_Cost");
        lblCrystalReward = uiPrefab.GetChildControl<UILabel>("Crystal/Lbl_Reward");
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Gold/Btn_Vote").onClick, () => Vote(HonorArenaMgr.Instance.GoldVoteInfo));
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Crystal/Btn_Vote").onClick, () => Vote(HonorArenaMgr.Instance.CrystalVoteInfo));
    }

    public void OpenWindow(ArenaOpponentInfo _player)
    {
        player = _player;
        playerGroup.SetGroupValue(_player);
        lblGoldCost.text = HonorArenaMgr.Instance.GoldVoteInfo.maxCost.ToString();
        lblGoldReward.text = HonorArenaMgr.Instance.GoldVoteInfo.rewardGetMax.ToString();
        lblCrystalCost.text = HonorArenaMgr.Instance.CrystalVoteInfo.maxCost.ToString();
        lblCrystalReward.text = HonorArenaMgr.Instance.CrystalVoteInfo.rewardGetMax.ToString();
        DoOpen();
    }

    private void Vote(HonorArenaVoteInfo _vote)
    {
        PrizeType money = _vote.isGold ? PrizeType.Gold : PrizeType.Crystal;
        if (!ItemMgr.CheckItemCount(money, _vote.maxCost))
        {
            return;
        }
        HonorArenaMgr.Instance.tryInvestPlayerInfo = player;
        HonorArenaMgr.Instance.SendGloryArenaInvest(player.serverId, player.cid, (int)money, _vote.maxCost);
        DoClose();
    }
}
