/// <summary>
/// The sell tab of the recycle window.
/// </summary>
public class RecyleSellGroup : RecyleListGroup
{
    public RecyleSellGroup() : base(Recyle_Type.Sell, Recyle_ViewType.Card)
    {
    }
}
