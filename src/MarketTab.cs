/// <summary>
/// A tab of the market (ShopMarketWindow): props, hot offers, crystal packages, the magic
/// (destination) shop and the pet shop.
/// </summary>
public enum MarketTab
{
    Prop,
    HOT,
    CrystalPackage,
    DestinationTab,
    PetTab,
}
