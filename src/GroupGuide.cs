/// <summary>
/// The guide groups the main window checks by name (the BaseID of the group's RefGuide steps, as
/// GameGuideMgr records them). recyleSub1 and recyleSub2 are the recycle window's recast (55) and
/// merge (56) guides; the other ids must match the RefGuide groups written for them.
/// </summary>
public enum GroupGuide
{
    /// <summary>The shop's VIP privilege tip, shown once after a VIP level-up.</summary>
    shopForward = 11,
    /// <summary>The boss levels' first guide; the boss button waits for it.</summary>
    bossLevelInit = 12,
    /// <summary>The level guide after which the next level is circled.</summary>
    GEttingSunTowel = 13,
    /// <summary>The card quality-up guide.</summary>
    fightDoubleClick = 14,
    /// <summary>The card star-up guide.</summary>
    starLvAdd = 15,
    /// <summary>The recast guide.</summary>
    recyleSub1 = 55,
    /// <summary>The merge guide.</summary>
    recyleSub2 = 56,
    /// <summary>The weapon star-up guide.</summary>
    GuideWeaponStar = 16,
}
