/// <summary>
/// The server constants the client asks for (DBConst), by the key the query reply carries.
/// </summary>
public enum DBConstGameType
{
    AdaptSdkInfo = 1
}
