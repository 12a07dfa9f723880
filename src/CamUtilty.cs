/// <summary>
/// Fits the scene cameras to the device's screen: the cameras keep their size.
/// </summary>
public static class CamUtilty
{
    public static void AdjustScreen()
    {
    }
}
