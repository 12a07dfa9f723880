/// <summary>
/// Other names the config uses for the values of its enums.
/// </summary>
public static class RefDefine
{
    /// <summary>
    /// The gift-box kinds of ItemUseType under the names the mine windows use.
    /// </summary>
    public static class ItemUseType
    {
        public const global::ItemUseType PresentGiftBox = global::ItemUseType.SEL_GIFT_BOX;
        public const global::ItemUseType CabinetGiftBox = global::ItemUseType.LOTTERY_BOX;
        public const global::ItemUseType FighterGiftBox = global::ItemUseType.LOTTERY_BOX_TEN;
        public const global::ItemUseType HeadGiftBox = global::ItemUseType.ACTIVE_BORX;
        public const global::ItemUseType SyncopationGiftBox = global::ItemUseType.ACTIVE_BORX_TEN;
        public const global::ItemUseType HeartGiftBox = global::ItemUseType.NEWER_BOX;
    }
}
