/// <summary>
/// A thing a recycling gave, in the success window: the bag's item cell.
/// </summary>
public class RecyleRewardGroup : BagItemGroup
{
}
