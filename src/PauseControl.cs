using UnityEngine;

/// <summary>
/// The fight's speed: game time runs at the speed set (1 normal, GeneralDefine.CombatSpeed fast,
/// a fraction for slow motion). Pausing stops it and opens the pause screen, whose closing sets
/// normal speed again (and the fight window its fast speed).
/// </summary>
public static class PauseControl
{
    public static void ChangeGameSpeed(float _speed)
    {
        Time.timeScale = _speed;
    }

    public static void PauseGame()
    {
        ChangeGameSpeed(0f);
        BaseWindowWrapper<PauseWindow>.Open();
    }
}
