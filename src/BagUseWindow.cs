using UnityEngine;

/// <summary>
/// Using a bag item: the item and how many to use at once (Ipt_Num, at least 1).
/// </summary>
public class BagUseWindow : PopupWindow<BagUseWindow>
{
    ItemGroup useItem = new ItemGroup();
    UIInputEx useNum;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        useItem.InitGroup(uiPrefab.GetChildControl<Transform>("Prefab_Item").gameObject);
        useNum = uiPrefab.GetChildControl<UIInputEx>("Ipt_Num");
    }

    public ItemGroup GetUseItem()
    {
        return useItem;
    }

    public int GetMaxUseNum()
    {
        int num;
        return int.TryParse(useNum.value, out num) && num > 1 ? num : 1;
    }
}
