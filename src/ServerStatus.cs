/// <summary>
/// A server's state in the server list (core.ServerInfo.data.status). Maintain is the same state as EnabledMaintaining.
/// </summary>
public enum ServerStatus
{
    Good = 0,
    New = 1,
    EnabledMaintaining = 2,
    Maintain = 2
}
