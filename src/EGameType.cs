/// <summary>
/// Major id of the honor arena (23).
/// </summary>
public enum EGameType
{
    Activity = 23
}
