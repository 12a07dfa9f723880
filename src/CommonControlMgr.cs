using UnityEngine;

/// <summary>
/// The shared templates that windows copy into their lists: a card view, a card-chip view and a
/// reward item. Each is loaded on first use and kept.
/// </summary>
public class CommonControlMgr : Singleton<CommonControlMgr>
{
    private GameObject viewCard;
    private GameObject viewCardchip;
    private GameObject prefabItem;

    public GameObject ViewCard
    {
        get
        {
            if (viewCard == null)
                viewCard = PluginSingleton<LocalAssetMgr>.Instance.Load_UI("ViewCard");
            return viewCard;
        }
    }

    public GameObject ViewCardchip
    {
        get
        {
            if (viewCardchip == null)
                viewCardchip = PluginSingleton<LocalAssetMgr>.Instance.Load_UI("ViewCardchip");
            return viewCardchip;
        }
    }

    public GameObject PrefabItem
    {
        get
        {
            if (prefabItem == null)
                prefabItem = PluginSingleton<LocalAssetMgr>.Instance.Load_UI("Prefab_Reward");
            return prefabItem;
        }
    }
}
