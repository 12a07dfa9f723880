using System.Collections.Generic;
using CrystalNetClient;
using c2g;

/// <summary>
/// The card manual: the cards the player has ever owned (3/96). A card that comes in (3/4) and is
/// not in the manual yet is new: isNewCard stays set until the draw result has shown it.
/// </summary>
public class CardManualMgr : PluginSingleton<CardManualMgr>
{
    public bool isNewCard;
    private readonly Dictionary<int, CardManualData> manual = new Dictionary<int, CardManualData>();

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 96, S0360_LoadManualData, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 4, S0304_AddCard, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 96, S0360_LoadManualData);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 4, S0304_AddCard);
        manual.Clear();
        isNewCard = false;
    }

    public void Send_LoadManualData()
    {
        Session.session.Send(make_C0360_LoadManualData.Make());
    }

    /// <summary>
    /// The manual entry of a card, or null when the player never owned it.
    /// </summary>
    public CardManualData GetCardManualData(int _cardId)
    {
        CardManualData entry;
        return manual.TryGetValue(_cardId, out entry) ? entry : null;
    }

    private void S0360_LoadManualData(NetworkPacket _msg)
    {
        S_LoadManualData.data data = _msg.GetPacketData<S_LoadManualData.data>();
        manual.Clear();
        foreach (int cardId in data.cardIds)
        {
            manual[cardId] = new CardManualData(cardId);
        }
    }

    private void S0304_AddCard(NetworkPacket _msg)
    {
        S_AddCard.data data = _msg.GetPacketData<S_AddCard.data>();
        foreach (core.Card.data card in data.cards)
        {
            if (!manual.ContainsKey(card.cardId))
            {
                manual[card.cardId] = new CardManualData(card.cardId);
                isNewCard = true;
            }
        }
    }
}
