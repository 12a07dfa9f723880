/// <summary>
/// Developer switches of the fight scene; off in the game.
/// </summary>
public static class DebugScene
{
    /// <summary>Draws the skills' ranges in the fight.</summary>
    public static bool ShowSkillRange = false;
}
