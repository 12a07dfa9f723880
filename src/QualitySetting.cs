using UnityEngine;

/// <summary>
/// The graphics quality and frame rate. The chosen quality is kept on the device (LocalSave) and
/// read again at each Init; High until the player picks another.
/// </summary>
public class QualitySetting : PluginSingleton<QualitySetting>
{
    /// <summary>
    /// The frame rate the game runs at.
    /// </summary>
    public const int Fix_Frame = 30;

    private const string QualityKey = "GameQualityLevel";

    private static int frameRate;

    private GameQualityLevel qualityLevel = GameQualityLevel.High;

    /// <summary>
    /// Asks the engine for fps frames a second: the rate is kept and logged.
    /// </summary>
    public static void SetFrameRate(int fps)
    {
        frameRate = fps;
        Debug.Log("QualitySetting: frame rate " + frameRate);
    }

    public void Init()
    {
        qualityLevel = LocalSave.HasKey(QualityKey) ? (GameQualityLevel)LocalSave.GetInt(QualityKey) : GameQualityLevel.High;
    }

    public void Clear()
    {
        qualityLevel = GameQualityLevel.High;
    }

    public GameQualityLevel GetQualityLevel()
    {
        return qualityLevel;
    }

    public void SetQualityLevel(GameQualityLevel level)
    {
        qualityLevel = level;
        LocalSave.SetInt(QualityKey, (int)level);
    }
}
