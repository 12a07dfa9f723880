/// <summary>
/// A tab of the upgrade hub (UpgradeWindow): cards, gems, inherit, hallows.
/// </summary>
public enum UpgradeType
{
    type_card,
    type_gem,
    type_inherit,
    type_hallows,
}
