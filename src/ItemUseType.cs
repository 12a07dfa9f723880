/// <summary>
/// What using an item does (RefItem.ItemUseType). The box kinds also go by the names of
/// RefDefine.ItemUseType.
/// </summary>
public enum ItemUseType
{
    NONE = 0,
    SELL_TO_COIN = 1,
    SEL_GIFT_BOX = 2,
    LOTTERY_BOX = 3,
    LOTTERY_BOX_TEN = 4,
    ACTIVE_BORX = 5,
    ACTIVE_BORX_TEN = 6,
    NEWER_BOX = 7,
}
