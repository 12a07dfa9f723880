using System.Collections.Generic;

/// <summary>
/// A card (hero or monster): its name and texts, stars, awakening, element, camp and gender,
/// model, base fight attributes (rates in ten-thousandths), growth by level, skills, fates, rune
/// quality-ups, convergence partners and monster drops.
/// </summary>
public class RefCard : RefData<RefCard>
{
    public string Name;
    public string Description;
    // [0] the card's star level, [1] the highest star it can reach.
    public List<int> StarLevel = new List<int>();
    public bool Star8Break;
    public bool IsAwaken;
    // The awakened card of a plain card (and the plain card of an awakened one).
    public int ConnectionID;
    // The quality-up (RefQualityUpInfo) that awakens it.
    public int AwakenID;
    public int ModelID;
    public int ModelScale;
    // Where it stands in an arena line-up, and its order among the fighters.
    public StandType StandType;
    public int StandID;
    public ElementType ElementID;
    public CampType CampType;
    public GenderType GenderType;
    public CombatType CombatTypeID;
    public MonsterType MonsterType;

    public int CardLevel;
    public int CardExp;
    public int Attack;
    public int Defense;
    public int MaxHp;
    public int HpGrowth;
    public int CritRate;
    public int CriticalDamage;
    public int CritResistRate;
    public int Dodge;
    public int Percision;
    public int Parry;
    public int BreakParry;
    public float FinalDamage;
    public float FinalDamageGrowth;
    public float FinalDefense;
    public float FinalDefenseGrowth;
    public int MoveSpeed;
    public int AtkSpeed;
    public int WatchRange;

    public int BaseSkillID;
    public int ActiveSkillID;
    public int LeaderSkillID;
    public List<int> PassiveSkillID = new List<int>();
    public List<int> FateID = new List<int>();
    // For each quality the runes that raise a card of that quality to the next.
    public List<List<int>> QualityUpRuneList = new List<List<int>>();
    // The major card of a convergence carries its skill; the others name the major first.
    public bool major;
    public int ConvergenceSkillID;
    public List<int> ConvergenceHeroID = new List<int>();
    public List<int> DropId = new List<int>();

    public static RefCard GetCardData(int id)
    {
        return Find(id);
    }

    /// <summary>
    /// The element a card list files an element under: its own.
    /// </summary>
    public static ElementType GetAttachType(ElementType element)
    {
        return element;
    }

    public string GetName()
    {
        return GameMessage.GetLang(Name);
    }

    public string GetDescription()
    {
        return GameMessage.GetLang(Description);
    }

    public float GetGrowHp(int level)
    {
        return MaxHp + HpGrowth * (level - 1);
    }

    public float GetFinalDamage(int level)
    {
        return FinalDamage + FinalDamageGrowth * (level - 1);
    }

    public float GetFinalDefense(int level)
    {
        return FinalDefense + FinalDefenseGrowth * (level - 1);
    }

    /// <summary>
    /// The index-th rune a card of the given quality needs for the next quality, or 0.
    /// </summary>
    public int GetNeedRuneId(int quality, int index)
    {
        if (quality < 0 || quality >= QualityUpRuneList.Count || index < 0 || index >= QualityUpRuneList[quality].Count)
        {
            return 0;
        }
        return QualityUpRuneList[quality][index];
    }

    public int GetConvergenceSkillID()
    {
        return ConvergenceSkillID;
    }

    /// <summary>
    /// The line naming the cards the convergence skill needs.
    /// </summary>
    public string GetConvergenceSkillDesc()
    {
        List<string> names = new List<string>();
        foreach (int id in ConvergenceHeroID)
        {
            RefCard card = GetCardData(id);
            names.Add(card != null ? card.GetName() : id.ToString());
        }
        return names.Count > 0 ? "\n" + GameMessage.GetLang("ConvergenceHeroes", string.Join(", ", names)) : string.Empty;
    }

    /// <summary>
    /// Whether the card is of the element (ET_NONE: any element).
    /// </summary>
    public bool IsElement(ElementType element)
    {
        return element == ElementType.ET_NONE || ElementID == element;
    }

    /// <summary>
    /// Whether the card is of the camp (Null: any camp).
    /// </summary>
    public bool IsCampType(CampType camp)
    {
        return camp == global::CampType.Null || CampType == camp;
    }
}
