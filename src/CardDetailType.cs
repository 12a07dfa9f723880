/// <summary>
/// A tab of the card detail window, in the tabs' order: the hero (level, star-up, runes and
/// quality-up), the attributes, the skills, awakening and breakthrough.
/// </summary>
public enum CardDetailType
{
    Hero,
    Detail,
    Skill,
    Awake,
}
