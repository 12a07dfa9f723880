using System;
using UnityEngine;

/// <summary>
/// The market screen, on one of its tabs: the tab's name is the language text named "MarketTab_"
/// and the tab.
/// </summary>
public class ShopMarketWindow : ScreenWindow<ShopMarketWindow>
{
    MarketTab viewType;
    UILabelEx tabName;

    public ShopMarketWindow() : base(ToggleWindow.Shop)
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        tabName = uiPrefab.GetChildControl<UILabelEx>("Lbl_Tab");
    }

    /// <summary>The tab shown; setting it switches the open market to that tab.</summary>
    public MarketTab TogViewType
    {
        get { return viewType; }
        set
        {
            viewType = value;
            tabName.text = GameMessage.GetLang("MarketTab_" + value);
        }
    }

    /// <summary>The market tab of a store: the tab of the same name, else the props tab.</summary>
    public static MarketTab StoreTypeTo(StoreType _storeType)
    {
        MarketTab tab;
        return Enum.TryParse(_storeType.ToString(), out tab) ? tab : MarketTab.Prop;
    }

    public void OpenShopMarket(MarketTab _type)
    {
        TogViewType = _type;
        OpenScreen();
    }
}
