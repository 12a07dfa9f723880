/// <summary>
/// The merge tab of the recycle window.
/// </summary>
public class RecyleMergeGroup : RecyleListGroup
{
    public RecyleMergeGroup() : base(Recyle_Type.Merge, Recyle_ViewType.Rune)
    {
    }
}
