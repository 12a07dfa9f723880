/// <summary>
/// Fits the UI camera to the device's screen: the camera keeps its resolution.
/// </summary>
public static class UICameraAdjustor
{
    public static void CalcResolution()
    {
    }
}
