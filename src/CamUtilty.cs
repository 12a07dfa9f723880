/// <summary>
/// Fits the scene cameras to the device's screen. Nothing is drawn in this client, so there is no
/// screen to fit.
/// </summary>
public static class CamUtilty
{
    public static void AdjustScreen()
    {
    }
}
