/// <summary>
/// The state of a guild-war stronghold: IsEmpty when no guild holds it.
/// </summary>
public enum StrongHoldState
{
    IsEmpty = 0,
}
