/// <summary>
/// The messages of the request bus Req, with what they carry.
/// </summary>
public enum ReqType
{
    /// <summary>Walk the player's unit to a point (Vector3).</summary>
    Move,
    /// <summary>Run the player's unit to a point (Vector3), after a double tap.</summary>
    Run,
    /// <summary>Move in tower defence to a point (Vector3).</summary>
    TDMove,
    /// <summary>Drag in tower defence, toward a point (Vector3).</summary>
    TDMouseMove,
    /// <summary>Talk to a unit: its sid and its refresh id.</summary>
    Talk,
    /// <summary>A unit (sid) casts a skill (skill id).</summary>
    SkillCommand,
    /// <summary>A unit (sid, int) has cast its skill: the fight windows start the skills' cool-down.</summary>
    CastSkill,
    /// <summary>The focused unit's detailed attributes are wanted.</summary>
    ReqRoleDetailAttr,
    /// <summary>A potion heals the player's cards by an amount.</summary>
    AddCardLife,
    /// <summary>A potion gives the player's cards energy by an amount.</summary>
    AddCardEnergy,
    /// <summary>A unit (sid, int) has stopped moving.</summary>
    SN_ACTOR_VALA,
}
