/// <summary>
/// The asset packages built into the client, by their download priority (RefAssetVersion.Priority).
/// </summary>
public class BuildInAssetBundle
{
    public enum Packages
    {
        data = 0
    }
}
