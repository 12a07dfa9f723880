using ISdkAgent;

/// <summary>
/// The device's local reminders (energy full and the like), which the platform SDK schedules:
/// begun when the game goes to the background and at entry, cleared when it comes back. Both are
/// handed to the SDK as tracked events (SdkAgent.Track).
/// </summary>
public class CrystalNotify : PluginSingleton<CrystalNotify>
{
    public void BeginNotification()
    {
        SdkAgent.Track("notification begin");
    }

    public void ClearNotification()
    {
        SdkAgent.Track("notification clear");
    }
}
