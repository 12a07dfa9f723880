/// <summary>
/// How the hallow window upgrades a node: the RefGeneral value "HallowUpgradeType" cast to this
/// type. No code branches on a mode yet, so it names none.
/// </summary>
public enum HallowUpgradeMode
{
}
