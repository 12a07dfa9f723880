/// <summary>
/// PlayerPrefs keys of the sound settings (SettingGroup, SoundManager).
/// </summary>
public static class ConstValue
{
    public const string MUSIC_SWITCH_KEY = "MusicSwitch";
    public const string MUSIC_VALUE_KEY = "MusicValue";
    public const string SOUND_SWITCH_KEY = "SoundSwitch";
    public const string SOUND_VALUE_KEY = "SoundValue";
}
