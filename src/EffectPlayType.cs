/// <summary>
/// How an actor's effect plays: at a key of the skill animation, or on the combat view.
/// </summary>
public enum EffectPlayType
{
    AddSkillPoolEvent,
    CombatView,
}
