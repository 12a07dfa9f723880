/// <summary>
/// The engine side of the start: Launch.Awake calls Init, and Launch's Init coroutine waits for
/// IsInitedOk before it loads the data. Init starts keeping the logged exceptions for the error
/// report (LogRenderer); the engine is ready once Init has run.
/// </summary>
public class EngineLaunch
{
    public bool IsInitedOk { get; private set; }

    public void Init()
    {
        LogRenderer.Init();
        IsInitedOk = true;
    }
}
