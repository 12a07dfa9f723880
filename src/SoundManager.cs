using UnityEngine;

/// <summary>
/// The game's music and sound effects with their volumes (0..1; the settings set them). A played
/// sound is logged.
/// </summary>
public class SoundManager
{
    private static SoundManager _instance;

    public static SoundManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SoundManager();
            }
            return _instance;
        }
    }

    public float audioMusic_Volumn = 1f;
    public float audioSound_Volumn = 1f;

    /// <summary>
    /// A UI sound, after _delay seconds.
    /// </summary>
    public void PlaySound(string _name, float _delay = 0f)
    {
        if (audioSound_Volumn > 0f && !string.IsNullOrEmpty(_name))
        {
            Debug.Log("Sound " + _name + (_delay > 0f ? " after " + _delay + " s" : string.Empty));
        }
    }

    public void PlaySoundWithName(string _name)
    {
        PlaySound(_name);
    }

    /// <summary>
    /// A sound of the fight scene (a skill's).
    /// </summary>
    public void PlaySceneSound(string _name)
    {
        PlaySound(_name);
    }

    public void PlayGoldSound()
    {
        PlaySound("ui_gold");
    }

    /// <summary>
    /// Stops the music (_fade: fading out). No music is started through it yet, so nothing plays.
    /// </summary>
    public void StopMusic(bool _fade = false)
    {
    }
}
