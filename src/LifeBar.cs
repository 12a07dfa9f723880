using UnityEngine;

/// <summary>
/// The bar over a fighter's head: its HP (value, 0 to 1), the icon beside it (leader, boss or none)
/// and the bar's sprites for its side, the cast bar of a skill being cast and a line of text (a team
/// skill's attribute). It holds what it shows; LifeBarMgr.show hides every
/// bar at once.
/// </summary>
public class LifeBar
{
    public bool show;
    public float value = 1f;
    public string iconSprite = string.Empty;
    public string barSprite = string.Empty;
    public string barBgSprite = string.Empty;
    public string attribute = string.Empty;
    // The skill being cast: its icon, when the cast started and how long it takes (0: no cast).
    public string castIcon = string.Empty;
    public float castStartTime;
    public float castTime;

    /// <summary>
    /// The icon beside the bar (empty: none).
    /// </summary>
    public void SetSprite(string icon)
    {
        iconSprite = icon;
    }

    /// <summary>
    /// The bar's sprite and its background's.
    /// </summary>
    public void SetSprite(string bar, string barBg)
    {
        barSprite = bar;
        barBgSprite = barBg;
    }

    public void ShowLifeBar(bool _show)
    {
        show = _show;
    }

    public void ShowAttribute(string value)
    {
        attribute = value;
    }

    public void StartCastBar(float time, string icon)
    {
        castIcon = icon;
        castTime = time;
        castStartTime = Time.time;
    }

    /// <summary>
    /// The cast was broken (the fighter was controlled): the cast bar goes.
    /// </summary>
    public void BreakCast()
    {
        castTime = 0;
    }
}
