using UnityEngine;

/// <summary>
/// A group of controls under one object of a window (a list row, a slot, a tab): the object, the
/// trigger that takes its clicks, and the id of what it shows.
/// </summary>
public class UIGroup
{
    public GameObject parent;
    /// <summary>Takes the group's clicks; made on the parent by SetOnClickCall when a group has none.</summary>
    public UIEventTrigger groupButton;
    /// <summary>The id of what the group shows (card, player, skill …); 0 for none.</summary>
    public long sid;

    public virtual void InitGroup(GameObject _parent)
    {
        parent = _parent;
    }

    /// <summary>For groups that take more at init (an index, a related object …).</summary>
    public virtual void InitGroup(GameObject _parent, params object[] objs)
    {
        InitGroup(_parent);
    }

    /// <summary>Shows nothing: the group forgets what it showed.</summary>
    protected virtual void ClearGroup()
    {
        sid = 0;
    }

    /// <summary>Stops the effect playing on the group's object.</summary>
    public virtual void StopEffect()
    {
        UIWidgetEffect.StopEffect(parent);
    }

    /// <summary>The callback becomes what a click on the group does (once only, with oneShot).</summary>
    public void SetOnClickCall(EventDelegate.Callback callback, bool oneShot = false)
    {
        if (groupButton == null)
            groupButton = NGUITools.AddMissingComponent<UIEventTrigger>(parent);
        groupButton.onClick.Clear();
        EventDelegate.Add(groupButton.onClick, callback, oneShot);
    }
}
