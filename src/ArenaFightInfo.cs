using System;
using System.Collections.Generic;

/// <summary>
/// Another player as he fights: his arena info with the guild building, guardian and hallow
/// skills that his team takes into the fight.
/// </summary>
public class ArenaFightInfo : ArenaInfo
{
    public RefGuildBuildingLevel pvpBuilding = null;
    public GuardianInfo guardianInfo = null;
    public List<int> skillIds = new List<int>();
    public List<int> skillLevels = new List<int>();
}
