using UnityEngine;

/// <summary>
/// Loads the game's assets by name through Resources: UI prefabs and UI assets under "UI/", a
/// dungeon's static scene objects under "Dungeon/".
/// </summary>
public class LocalAssetMgr : PluginSingleton<LocalAssetMgr>
{
    /// <summary>
    /// The version of the config tables shipped (data/).
    /// </summary>
    public static string version_refdata = "1";

    private GameObject dungeonStatic;

    /// <summary>
    /// A UI prefab (not placed: callers add a copy). _instantiate gives a placed copy at the root
    /// instead; _cache is kept for the asset system's own caching, which Resources does anyway.
    /// </summary>
    public GameObject Load_UI(string _name, bool _instantiate = false, bool _cache = true)
    {
        GameObject prefab = Resources.Load<GameObject>("UI/" + _name);
        return _instantiate ? Object.Instantiate(prefab) : prefab;
    }

    public T Load_UIAsset<T>(string _name) where T : Object
    {
        return Resources.Load<T>("UI/" + _name);
    }

    /// <summary>
    /// Places the dungeon's static objects (the previous dungeon's are removed).
    /// </summary>
    public void Load_DungeonStatic(string _name)
    {
        if (dungeonStatic != null)
        {
            Object.Destroy(dungeonStatic);
        }
        dungeonStatic = Object.Instantiate(Resources.Load<GameObject>("Dungeon/" + _name));
    }

    /// <summary>
    /// Removes the fight's loaded objects at the dungeon's end.
    /// </summary>
    public void ClearAllEffect()
    {
        if (dungeonStatic != null)
        {
            Object.Destroy(dungeonStatic);
            dungeonStatic = null;
        }
    }
}
