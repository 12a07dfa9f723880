using System.Collections.Generic;

/// <summary>
/// A downloadable asset package: its download priority, size (KB), and whether it may be
/// downloaded later, in play.
/// </summary>
public class RefAssetVersion : RefData<RefAssetVersion>
{
    public int Priority;
    public int Size;
    public bool DelayDown;

    internal static List<RefAssetVersion> WithPriority(int priority)
    {
        return Rows.FindAll(package => package.Priority == priority);
    }
}
