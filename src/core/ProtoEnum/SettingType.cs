namespace core.ProtoEnum
{
    /// <summary>
    /// What make_C0b06_BuyGridLimit buys room for.
    /// </summary>
    public enum SettingType
    {
        CARD_LIMIT = 1,
        EQUIP_LIMIT = 2,
        GEM_LIMIT = 3
    }
}
