/// <summary>
/// The graphics quality the player picks in the settings (SettingGroup).
/// </summary>
public enum GameQualityLevel
{
    Simple = 0,
    Low = 1,
    High = 2,
}
