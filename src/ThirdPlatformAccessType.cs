/// <summary>
/// How a build's region reaches the platform SDK: THIRD_ACCESS_BLOCK regions have the platform
/// extras (SDK configs at start, the opening movie). A device without a platform has none.
/// </summary>
public enum ThirdPlatformAccessType
{
    THIRD_ACCESS_NONE,
    THIRD_ACCESS_BLOCK
}
