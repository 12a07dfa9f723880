/// <summary>
/// Where an item can be got: it hands the item to the item sources window (ItemAccessWindow).
/// </summary>
public class GoodsApproachWindow : PopupWindow<GoodsApproachWindow>
{
    public void SetData(int _uniformId)
    {
        DoClose();
        BaseWindowWrapper<ItemAccessWindow>.instance.OpenWnd(new RewardStruct(RefUniformItem.GetRef(_uniformId), 0));
    }
}
