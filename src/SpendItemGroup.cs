using UnityEngine;

/// <summary>
/// A cost: the thing, and "have/need", green when there is enough and red otherwise. Universal
/// things (cards that stand in for any card) count toward what one has, shown as "+n" when asked.
/// </summary>
public class SpendItemGroup : ItemGroup
{
    public void SetSpendGroupValue(PrizeType _type, int _id, int _have, int _need, int _universal, bool _showUniversal)
    {
        SetGroupValue(new RewardStruct(_type, _id, _need));
        itemNumber.text = _have + (_showUniversal ? "+" + _universal : string.Empty) + "/" + _need;
        itemNumber.color = _have + _universal >= _need ? Color.green : Color.red;
    }
}
