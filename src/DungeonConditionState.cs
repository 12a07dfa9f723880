/// <summary>
/// Where a star condition stands: still open, met, or failed.
/// </summary>
public enum DungeonConditionState
{
    Processing,
    Success,
    Failure,
}
