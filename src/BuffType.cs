/// <summary>
/// What a buff changes (RefBuffInfo.BuffType): a fight attribute (by a fixed value and a proportion
/// in ten-thousandths), a control state, a shield or a link.
/// </summary>
public enum BuffType
{
    // Attributes.
    Life = 1,
    PhysicalAttack = 2,
    PhysicalDefense = 3,
    AllAttributesLife = 4,
    AllAttributesAttack = 5,
    Crit = 6,
    CritDamage = 7,
    Tenacity = 8,
    Dodge = 9,
    AccurateHurting = 10,
    Parry = 11,
    BreakParry = 12,
    DamageBonus = 13,
    DefenseBonus = 14,
    HealSub = 15,
    HealedSub = 16,
    Energy = 17,
    INC_TOWER_ATTCK = 18,
    INC_TOWER_DEFENCE = 19,
    LongDmgPer = 20,
    LongDefPer = 21,
    ShortDmgPer = 22,
    ShortDefPer = 23,
    MaleDmgPer = 24,
    MaleDefPer = 25,
    FemaleDmgPer = 26,
    FemaleDefPer = 27,
    SupportDmgPer = 28,
    SupportDefPer = 29,
    AtkDmgPer = 30,
    AtkDefPer = 31,
    DefDmgPer = 32,
    DefDefPer = 33,
    ActiveSkillDmgPer = 34,
    ActiveSkillDefPer = 35,
    PassiveSkillDmgPer = 36,
    PassiveSkillDefPer = 37,
    EasternDmgPer = 38,
    EasternDefPer = 39,
    WesternDmgPer = 40,
    WesternDefPer = 41,
    KingdomsDmgPer = 42,
    KingdomsDefPer = 43,
    BlizzardDmgPer = 44,
    BlizzardDefPer = 45,

    // Control states (each sets the fighter's In* flag while it lasts).
    KnockDown = 50,
    Imprisonment = 51,
    Silence = 52,
    Charm = 53,
    Fear = 54,
    // Hypnosis: any damage taken removes it.
    BuffType_55 = 55,

    // Shields and links.
    // Absorbs damage up to its value.
    Shield = 60,
    // Blocks one hit whole.
    HolyShield = 61,
    // Turns the damage of one hit into healing.
    AbsorptionShield = 62,
    // Blocks one hit and heals the holder by its damage.
    HolyHealShield = 63,
    // Damage to any soul-linked fighter of a side is shared among them.
    SoulLink = 64,
    // Passes a proportion of the holder's damage to its linked teammates.
    DamageLink = 65,
    // The caster takes a proportion of the holder's damage instead.
    Dedication = 66,
    // Returns a proportion of the damage taken to the attacker.
    ReturnDamage = 67,
    // Immune to attackers of the element in FixedValue.
    ElementImmunity = 68,
}
