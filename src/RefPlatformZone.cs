/// <summary>
/// Where a sign-in platform's (ID, a ThirdPlatformType value) error reports go: its zone name and
/// the report URL.
/// </summary>
public class RefPlatformZone : RefData<RefPlatformZone>
{
    public string Zone;
    public string Url;

    public static RefPlatformZone GetPlatformZone(int platform)
    {
        return Find(platform);
    }
}
