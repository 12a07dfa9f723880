/// <summary>
/// The melt tab of the recycle window.
/// </summary>
public class RecyleMeltGroup : RecyleListGroup
{
    public RecyleMeltGroup() : base(Recyle_Type.Melt, Recyle_ViewType.Card)
    {
    }
}
