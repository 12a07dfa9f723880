/// <summary>
/// A reward of a reward table: the bag's item cell.
/// </summary>
public class RewardItemGroup : BagItemGroup
{
}
