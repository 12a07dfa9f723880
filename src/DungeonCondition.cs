using DataConfig;

/// <summary>
/// One star condition of an endless-tower floor and how it stands in the current fight.
/// </summary>
public class DungeonCondition
{
    public RefLevelCondition refCondition;
    public DungeonConditionState state = DungeonConditionState.Processing;

    public DungeonCondition(RefLevelCondition _refCondition)
    {
        refCondition = _refCondition;
    }
}
