/*
 * Holds guild mercenary state filled from two server replies. Init registers the handlers for the
 * list reply and the equipment reply, and Clear removes them. The Send methods ask the server for
 * those replies. The list reply rebuilds both card lists. The equipment reply updates only the
 * friend card in the normal team.
 */
using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Guild mercenaries (17/x): the cards guild mates lend to the guild, the player's own lent cards,
/// and the equipment of a hired card once asked for.
/// </summary>
public class GuildMercenaryMgr : PluginSingleton<GuildMercenaryMgr>
{
    /// <summary>
    /// Guild mates' lent cards, wrapped as MercenaryCard. Each list reply rebuilds this list.
    /// </summary>
    public List<MercenaryCard> mercenaryList = new List<MercenaryCard>();
    /// <summary>
    /// The player's own lent cards, as plain CardInfo. Each list reply rebuilds this list too.
    /// </summary>
    public List<CardInfo> selfMercenaryList = new List<CardInfo>();

    public void Init()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.RegisterHandler(17, 48, S1130_QueryGuildMercenaryList, true);
        handler.RegisterHandler(17, 53, S1135_QueryGuildMercenaryCardEquipInfo, true);
    }

    public void Clear()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.UnregisterHandler(17, 48, S1130_QueryGuildMercenaryList);
        handler.UnregisterHandler(17, 53, S1135_QueryGuildMercenaryCardEquipInfo);
    }

    public void Send_QueryGuildMercenaryList() { Session.session.Send(make_C1130_QueryGuildMercenaryList.Make()); }
    public void Send_QueryGuildMercenaryCardEquipInfo(long _sId, long _cid) { Session.session.Send(make_C1135_QueryGuildMercenaryCardEquipInfo.Make(_sId, _cid)); }

    private void S1130_QueryGuildMercenaryList(NetworkPacket _msg)
    {
        c2g.S_QueryGuildMercenaryList.data data = _msg.GetPacketData<c2g.S_QueryGuildMercenaryList.data>();
        // Both lists are cleared before they are refilled, so a reply replaces the earlier
        // contents rather than adding to them.
        mercenaryList.Clear();
        foreach (core.Card.data card in data.mercenaries)
        {
            MercenaryCard info = new MercenaryCard();
            info.SetData(card);
            mercenaryList.Add(info);
        }
        selfMercenaryList.Clear();
        foreach (core.Card.data card in data.selfMercenaries)
        {
            CardInfo info = new CardInfo();
            info.SetData(card);
            selfMercenaryList.Add(info);
        }
    }

    /// <summary>
    /// The hired card in the normal team gets the runes its owner has equipped.
    /// </summary>
    private void S1135_QueryGuildMercenaryCardEquipInfo(NetworkPacket _msg)
    {
        c2g.S_QueryGuildMercenaryCardEquipInfo.data data = _msg.GetPacketData<c2g.S_QueryGuildMercenaryCardEquipInfo.data>();
        FriendMercenaryCard card = PluginSingleton<CardTeamMgr>.Instance.normalTeam.IsExistFriendCard();
        // The reply is dropped when the normal team has no friend card, or when its card's sId
        // differs from the reply's sId.
        if (card != null && card.sId == data.sId)
            card.equipRuneId = data.equipRuneId;
    }
}
