using UnityEngine;

/// <summary>
/// A page of the activity host (ActivityWindow opens it by class name when its tab is chosen): a
/// window that shows its activity's state again each time it opens and whenever a reply changes it.
/// </summary>
public abstract class ActivitySubWindow : BaseWindow
{
    /// <summary>The page's scrolling list: its panel, table and scroll view, set by the page that has one.</summary>
    protected UIPanel rewardPanel;
    protected UITable rewardTable;
    protected UIScrollView rewardScroll;

    protected override void OnOpen()
    {
        base.OnOpen();
        Refresh();
    }

    /// <summary>Shows the activity's current state; each page fills in its own.</summary>
    protected virtual void Refresh()
    {
    }
}
