using UnityEngine;

/// <summary>
/// A store paid in a feature's own currency (arena, guild, honor …): its name, the language text
/// named "StoreType_" and the store's kind.
/// </summary>
public class ShopStaticWindow : PopupWindow<ShopStaticWindow>
{
    public void OpenWindow(StoreType _type)
    {
        uiPrefab.GetChildControl<UILabelEx>("Lbl_Title").text = GameMessage.GetLang("StoreType_" + _type);
        DoOpen();
    }
}
