/// <summary>
/// The break tab of the recycle window.
/// </summary>
public class RecyleBreakGroup : RecyleListGroup
{
    public RecyleBreakGroup() : base(Recyle_Type.Break, Recyle_ViewType.Equip)
    {
    }

    /// <summary>The things to break change with the resources: the list is made again.</summary>
    public void RefreshDc(params object[] _objs)
    {
        listView.RefreshListView();
    }
}
