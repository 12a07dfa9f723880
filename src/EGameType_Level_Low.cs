/// <summary>
/// Major id of the lower honor arena (25).
/// </summary>
public enum EGameType_Level_Low
{
    Activity = 25
}
