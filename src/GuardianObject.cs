using UnityEngine;

/// <summary>
/// The view of a team's guardian: it stands beside the team and plays its skill when the guardian's
/// skill fires.
/// </summary>
public class GuardianObject : BaseObject
{
    public int skillCount;

    public static GuardianObject Create(int _sid, int _modelId)
    {
        return Create<GuardianObject>(_sid, _modelId);
    }

    public void PlaySkill()
    {
        skillCount++;
    }
}
