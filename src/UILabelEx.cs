using System.Collections.Generic;

/// <summary>The game's label: a UILabel that also shows values and runs callbacks each frame while shown.</summary>
public class UILabelEx : UILabel
{
    /// <summary>The label's text; a text key ("$…") shows its text from the language table.</summary>
    public new string text
    {
        get { return base.text; }
        set { base.text = value != null && value.StartsWith("$") ? GameMessage.GetLang(value) : value; }
    }

    /// <summary>Run each frame while the label is active (clocks, count-downs).</summary>
    public List<EventDelegate> UpdateCallBack = new List<EventDelegate>();

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    /// <summary>Shows the value as text.</summary>
    public void SetText(object value)
    {
        text = value == null ? string.Empty : value.ToString();
    }

    void Update()
    {
        EventDelegate.Execute(UpdateCallBack);
    }
}
