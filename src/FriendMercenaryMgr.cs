using System;
using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Hiring friends' leader cards (3/x): the cards friends and recommended players offer (3/49),
/// the hire of one (3/50) and the gold others paid to hire the player's card (asked with 3/51, answered
/// as 3/53; collected with 3/52).
/// </summary>
public class FriendMercenaryMgr : PluginSingleton<FriendMercenaryMgr>
{
    public List<FriendMercenaryCard> friendLeaderList = new List<FriendMercenaryCard>();
    public List<FriendMercenaryCard> recommendLeaderList = new List<FriendMercenaryCard>();
    public List<HireRewardInfo> rewardList = new List<HireRewardInfo>();
    //选择雇佣的卡牌, and what runs once its hire succeeds
    public FriendMercenaryCard selectHireInfo = null;
    public Action hireSuccessFunc = null;

    public void Init()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.RegisterHandler(3, 49, S0331_QueryMercenaryCards, true);
        handler.RegisterHandler(3, 50, S0332_HireMercenary, true);
        handler.RegisterHandler(3, 53, S0333_QueryCommissionInfo, true);
        handler.RegisterHandler(3, 52, S0334_GetCommissionInfo, true);
    }

    public void Clear()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.UnregisterHandler(3, 49, S0331_QueryMercenaryCards);
        handler.UnregisterHandler(3, 50, S0332_HireMercenary);
        handler.UnregisterHandler(3, 53, S0333_QueryCommissionInfo);
        handler.UnregisterHandler(3, 52, S0334_GetCommissionInfo);
        selectHireInfo = null;
        hireSuccessFunc = null;
    }

    public void SendQueryMercenaryCards() { Session.session.Send(make_C0331_QueryMercenaryCards.Make()); }
    public void SendHireMercenary(long _cid) { Session.session.Send(make_C0332_HireMercenary.Make(_cid)); }
    public void SendQueryCommissionInfo() { Session.session.Send(make_C0333_QueryCommissionInfo.Make()); }
    public void SendGetCommissionInfo() { Session.session.Send(make_C0334_GetCommissionInfo.Make()); }

    private void S0331_QueryMercenaryCards(NetworkPacket _msg)
    {
        c2g.S_QueryMercenaryCards.data data = _msg.GetPacketData<c2g.S_QueryMercenaryCards.data>();
        friendLeaderList = data.friendCards.ConvertAll(c => new FriendMercenaryCard(c));
        recommendLeaderList = data.recommendCards.ConvertAll(c => new FriendMercenaryCard(c));
    }

    /// <summary>
    /// The waiting fight goes on only when the hire succeeded; either way the callback is used once.
    /// </summary>
    private void S0332_HireMercenary(NetworkPacket _msg)
    {
        c2g.S_HireMercenary.data data = _msg.GetPacketData<c2g.S_HireMercenary.data>();
        Action func = hireSuccessFunc;
        hireSuccessFunc = null;
        if (data.ret != core.ProtoEnum.GeneralErrorResult.GeneralOK)
        {
            GameMessage.ShowMessage(data.ret.ToString());
            return;
        }
        if (func != null)
            func();
    }

    private void S0333_QueryCommissionInfo(NetworkPacket _msg)
    {
        c2g.S_QueryCommissionInfo.data data = _msg.GetPacketData<c2g.S_QueryCommissionInfo.data>();
        rewardList.Clear();
        foreach (c2g.S_QueryCommissionInfo.Commission c in data.rewards)
        {
            HireRewardInfo info = new HireRewardInfo();
            info.id = c.id;
            info.friendName = c.friendName;
            info.rewardNum = c.rewardNum;
            rewardList.Add(info);
        }
    }

    /// <summary>
    /// The collected rewards are gone; the gold itself arrives with the money update.
    /// </summary>
    private void S0334_GetCommissionInfo(NetworkPacket _msg)
    {
        rewardList.Clear();
    }
}
