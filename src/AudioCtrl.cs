using UnityEngine;

/// <summary>
/// The sounds of an effect, played at the effect's speed: setting Speed sets the pitch of the
/// effect's audio sources (hidden ones too).
/// </summary>
public class AudioCtrl : MonoBehaviour
{
    private float speed = 1f;

    public float Speed
    {
        get { return speed; }
        set
        {
            speed = value;
            foreach (AudioSource source in GetComponentsInChildren<AudioSource>(true))
            {
                source.pitch = value;
            }
        }
    }
}
