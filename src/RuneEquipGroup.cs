using UnityEngine;

/// <summary>
/// A rune slot of a card (slot 1 to 5): the rune put on it, or, greyed, the rune the card's
/// quality needs there with the count owned; its ball lights when one is owned to put on, and a
/// click puts it on.
/// </summary>
public class RuneEquipGroup : ItemGroup
{
    public UIToggle tgeBall;
    public CardInfo card;
    public int slot;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        tgeBall = _parent.GetChildControl<UIToggle>("Tge_Ball");
        SetOnClickCall(OnClickSlot);
    }

    /// <summary>An empty slot whose rune is owned puts it on.</summary>
    void OnClickSlot()
    {
        if (card != null && card.equipRuneId[slot - 1] == 0 && PluginSingleton<ItemMgr>.Instance.GetRuneCount(itemData.ItemID) > 0)
        {
            PluginSingleton<ItemMgr>.Instance.Send_PutonRune(card.sId, slot);
        }
    }

    /// <summary>An empty slot: the needed rune and how many are owned.</summary>
    public void SetData(RewardStruct _rune, CardInfo _card, int _slot)
    {
        card = _card;
        slot = _slot;
        SetGroupValue(_rune);
        itemSprite.color = Color.gray;
        tgeBall.value = _rune.count > 0;
    }

    /// <summary>A slot with the rune put on.</summary>
    public void SetEquipData(int _runeId, CardInfo _card, int _slot)
    {
        card = _card;
        slot = _slot;
        SetGroupValue(new RewardStruct(PrizeType.PRIZE_RUNE, _runeId, 1));
        itemSprite.color = Color.white;
        itemNumber.text = string.Empty;
        tgeBall.value = false;
    }
}
