using UnityEngine;

/// <summary>
/// A tip shown beside a control while it is pressed: one object under the UI root, made on first
/// use from the prefab "UI/" + the tip's class name, and placed at the control (the pivot names
/// the control's side the tip stands on).
/// </summary>
public abstract class ToolTips<T> : Singleton<T> where T : ToolTips<T>, new()
{
    protected readonly GameObject tips;

    protected ToolTips()
    {
        string name = typeof(T).Name;
        tips = NGUITools.AddChild(WindowManager.Instance.gameObject, Resources.Load<GameObject>("UI/" + name));
        tips.name = name;
        tips.SetActive(false);
    }

    /// <summary>Shows the tip at the target; no target hides it.</summary>
    protected void ShowAt(GameObject _target, UIWidget.Pivot _pivot)
    {
        if (_target == null)
        {
            HideToolTips();
            return;
        }
        tips.transform.position = _target.transform.position;
        tips.SetActive(true);
    }

    public void HideToolTips()
    {
        tips.SetActive(false);
    }
}
