using System.Collections.Generic;

/// <summary>
/// Selling the items that turn into gold.
/// </summary>
public class SellMoneyWindow : PopupWindow<SellMoneyWindow>
{
    public void OpenWindow(List<ItemInfo> _items)
    {
        DoOpen();
    }
}
