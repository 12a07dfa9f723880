/// <summary>
/// A match of the guild war finals: the two semifinals (seeds 1 against 4, 2 against 3), the
/// final and the match for third place.
/// </summary>
public enum GuildMatchType
{
    SemiFinal_14 = 1,
    SemiFinal_23 = 2,
    Final = 3,
    Third = 4,
}
