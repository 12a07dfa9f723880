using UnityEngine;

/// <summary>
/// The mark shown where the player tapped the ground (one object, moved to each tap).
/// </summary>
public class IndicatorMgr : PluginSingleton<IndicatorMgr>
{
    private GameObject indicator;

    public void Play(Vector3 pos)
    {
        if (indicator == null)
        {
            indicator = new GameObject("Indicator");
        }
        indicator.transform.position = pos;
        indicator.SetActive(true);
    }
}
