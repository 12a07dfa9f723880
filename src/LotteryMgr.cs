using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Card draws (divination, 3/x): the draw state (free draws, magic rebate) from 3/33 and the cards
/// of the last draw from 3/34. drawType names the pool: 0 normal (gold), 1 rare, 3 magic,
/// 4 activity, 5 earth, 6 water, 7 fire, 8 wind (crystal); its prices are the RefRandomCard row
/// of that id.
/// </summary>
public class LotteryMgr : Singleton<LotteryMgr>
{
    public c2g.S_RequireDrawCardInfo.data divinationData = new c2g.S_RequireDrawCardInfo.data();
    //抽卡信息返回后执行一次
    public List<EventDelegate> GetInfoCallback = new List<EventDelegate>();

    //上一次抽卡: 类型, 单抽还是十连, 抽到的卡和每张的数量
    public int drawType = 0;
    public bool once = true;
    public List<CardInfo> drawCardResult = new List<CardInfo>();
    public List<int> drawCount = new List<int>();
    //幸运提示
    public bool isShowTip = false;

    public RefRandomCard normalRandom { get { return RefRandomCard.GetRef(0); } }
    public RefRandomCard rareRandom { get { return RefRandomCard.GetRef(1); } }
    public RefRandomCard magicRandom { get { return RefRandomCard.GetRef(3); } }
    public RefRandomCard activityRandom { get { return RefRandomCard.GetRef(4); } }
    public RefRandomCard earthRandom { get { return RefRandomCard.GetRef(5); } }
    public RefRandomCard waterRandom { get { return RefRandomCard.GetRef(6); } }
    public RefRandomCard fireRandom { get { return RefRandomCard.GetRef(7); } }
    public RefRandomCard windRandom { get { return RefRandomCard.GetRef(8); } }

    public bool rareFree { get { return divinationData.rareFreeTimes > 0; } }
    public bool elementFree { get { return divinationData.elementFreeTimes > 0; } }

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 33, S0321_RequireDrawCardInfo, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 34, S0322_DrawRandomCards, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 33, S0321_RequireDrawCardInfo);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 34, S0322_DrawRandomCards);
        GetInfoCallback.Clear();
    }

    public void Send_RequireDrawCardInfo()
    {
        Session.session.Send(make_C0321_RequireDrawCardInfo.Make());
    }

    public void GoldDrawOnce() { Draw(0, true); }
    public void GoldDrawTenTimes() { Draw(0, false); }
    public void CrystalDrawOnce() { Draw(1, true); }
    public void CrystalDrawTenTimes() { Draw(1, false); }
    public void MagicDrawOnce() { Draw(3, true); }
    public void MagicDrawTenTimes() { Draw(3, false); }
    public void ActivityDrawOnce() { Draw(4, true); }
    public void ActivityTenTimes() { Draw(4, false); }
    public void EarthDrawOnce() { Draw(5, true); }
    public void EarthDrawTenTimes() { Draw(5, false); }
    public void WaterDrawOnce() { Draw(6, true); }
    public void WaterDrawTenTimes() { Draw(6, false); }
    public void FireDrawOnce() { Draw(7, true); }
    public void FireDrawTenTimes() { Draw(7, false); }
    public void WindDrawOnce() { Draw(8, true); }
    public void WindDrawTenTimes() { Draw(8, false); }

    /// <summary>
    /// A free single draw of the rare or element pools is sent as it is; any other draw only when
    /// the player has its price (gold for the normal pool, crystal for the others).
    /// </summary>
    private void Draw(int _type, bool _once)
    {
        bool free = _once && ((_type == 1 && rareFree) || (_type >= 5 && elementFree));
        if (!free)
        {
            RefRandomCard info = RefRandomCard.GetRef(_type);
            int cost = info == null ? 0 : (_once ? info.OneCost : info.TenCost);
            PrizeType currency = _type == 0 ? PrizeType.Gold : PrizeType.Crystal;
            if (!PluginSingleton<PlayerInforMgr>.Instance.CheckCurrency(currency, cost, true))
                return;
        }
        drawType = _type;
        once = _once;
        Session.session.Send(make_C0322_DrawRandomCards.Make(_type, _once ? 1 : 10));
    }

    private void S0321_RequireDrawCardInfo(NetworkPacket _msg)
    {
        divinationData = _msg.GetPacketData<c2g.S_RequireDrawCardInfo.data>();
        EventDelegate.Execute(GetInfoCallback);
    }

    private void S0322_DrawRandomCards(NetworkPacket _msg)
    {
        c2g.S_DrawRandomCards.data data = _msg.GetPacketData<c2g.S_DrawRandomCards.data>();
        if (data.res != core.ProtoEnum.GeneralErrorResult.GeneralOK)
        {
            GameMessage.ShowMessage(data.res.ToString());
            return;
        }
        drawCardResult.Clear();
        drawCount.Clear();
        foreach (core.DrawCardItem.data item in data.items)
        {
            CardInfo card = new CardInfo();
            card.SetData(item.card);
            card.isChipData = item.isChip;
            drawCardResult.Add(card);
            drawCount.Add(item.count);
        }
        isShowTip = data.lucky;
        // A draw may have used a free one; the state is asked for again.
        Send_RequireDrawCardInfo();
    }
}
