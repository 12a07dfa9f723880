/// <summary>
/// The cast bar a card shows while it casts: how long the cast takes (seconds) and the skill icon.
/// </summary>
public class RefAnimationEventStats : RefData<RefAnimationEventStats>
{
    public float CastTime;
    public string SkillIcon;

    public static float GetCastTime(int cardId)
    {
        RefAnimationEventStats row = Find(cardId);
        return row != null ? row.CastTime : 0f;
    }

    public static string GetSkillIcon(int cardId)
    {
        RefAnimationEventStats row = Find(cardId);
        return row != null ? row.SkillIcon : string.Empty;
    }
}
