using UnityEngine;

/// <summary>
/// The UI atlases by name (loaded through Resources under "Atlas/").
/// </summary>
public class AtlasMgr : PluginSingleton<AtlasMgr>
{
    /// <summary>
    /// The atlas an icon (RefIcon id _iconId) is drawn from.
    /// </summary>
    public UIAtlas GetAtlas(string _atlasName, string _iconId)
    {
        return Resources.Load<UIAtlas>("Atlas/" + _atlasName);
    }
}
