/// <summary>
/// A thing of a list of rewards or costs (the bag's look): the item cell, whose count text the
/// list may write itself.
/// </summary>
public class BagItemGroup : ItemGroup
{
    public void SetData(RewardStruct _item, bool isShowX = false)
    {
        SetGroupValue(_item, isShowX);
    }

    public void SetCount(string _count, bool isShowX = false)
    {
        itemNumber.text = (isShowX ? "x" : string.Empty) + _count;
    }
}
