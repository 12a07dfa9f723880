/// <summary>
/// Fits the UI camera to the device's screen. Nothing is drawn in this client, so there is no
/// screen resolution to fit.
/// </summary>
public static class UICameraAdjustor
{
    public static void CalcResolution()
    {
    }
}
