using System.Collections.Generic;

/// <summary>
/// The red skills of a card (ID = card id): three skills, each active from the red stage after
/// Activation[i], with the skill's name, description and icon.
/// </summary>
public class RefRedHeroSkill : RefData<RefRedHeroSkill>
{
    public string Name;
    public string Desc;
    public string Icon;
    public List<int> SkillIdList = new List<int>();
    public List<int> Activation = new List<int>();

    public static RefRedHeroSkill GetRef(int cardId)
    {
        return Find(cardId);
    }

    public string GetSkillName()
    {
        return GameMessage.GetLang(Name);
    }

    public string GetSkillDesc()
    {
        return GameMessage.GetLang(Desc);
    }
}
