/// <summary>
/// An endless-tower floor: a floor of mixed conditions, and every floor of the hard challenge.
/// </summary>
public class CombinationDungeon : EndlessDungeon
{
}
