/// <summary>
/// Whether a one-time reward can be fetched or has been.
/// </summary>
public enum FetchStatus
{
    CanNotFetch = 0,
    CanFetch = 1,
    Fetched = 2,
}
