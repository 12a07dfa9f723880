/// <summary>
/// A guild building that members donate to (GuildDonateWindow). No caller names a building yet:
/// the members come with their first caller.
/// </summary>
public enum GuildBuildingType
{
}
