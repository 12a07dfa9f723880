using UnityEngine;

/// <summary>
/// Plays the named effects on objects; an effect is a child object named after it.
/// </summary>
public class GFXPlay : Singleton<GFXPlay>
{
    /// <summary>
    /// Plays effect name on go (tag tells two copies apart), for time seconds (-1: until stopped),
    /// at height, scaled.
    /// </summary>
    public GameObject Play(GameObject go, string name, string tag, float time, float height, float scale)
    {
        GameObject effect = new GameObject(name + tag);
        effect.transform.parent = go.transform;
        effect.transform.localPosition = new Vector3(0, height, 0);
        effect.transform.localScale = new Vector3(scale, scale, scale);
        if (time > 0)
        {
            Object.Destroy(effect, time);
        }
        return effect;
    }

    /// <summary>
    /// Plays an effect at go's position, left in the scene when go moves.
    /// </summary>
    public GameObject PlayInPos(GameObject go, string name, string tag, float time, float height, float scale)
    {
        GameObject effect = Play(go, name, tag, time, height, scale);
        effect.transform.parent = null;
        effect.transform.position = go.transform.position + new Vector3(0, height, 0);
        return effect;
    }

    /// <summary>
    /// Plays an effect that stays when effects are cleared (a bullet's).
    /// </summary>
    public GameObject PlayIgnoreClose(GameObject go, string name)
    {
        return Play(go, name, string.Empty, -1f, 0f, 1f);
    }

    public void Stop(GameObject go, string name)
    {
        foreach (Transform child in go.transform)
        {
            if (child.name.StartsWith(name))
            {
                Object.Destroy(child.gameObject);
            }
        }
    }
}
