// Stand-in for the NGUI library: UIToggle, a check box or, with a group number, a radio button.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> list = new List<UIToggle>();

    public static UIToggle current;

    public int group;
    bool startsActive;
    public bool instantTween;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool isActive;
    bool started;

    /// <summary>Before Start the value is only noted; Start then applies it, running onChange as NGUI
    /// does. In a group only another toggle's turning on turns this one off, unless optionCanBeNone.</summary>
    public bool value
    {
        get { return started ? isActive : startsActive; }
        set
        {
            if (!started)
                startsActive = value;
            else if (group == 0 || value || optionCanBeNone)
                Set(value);
        }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    void Start()
    {
        if (started)
            return;
        started = true;
        if (onChange.Count > 0)
        {
            isActive = !startsActive;
            Set(startsActive);
        }
        else
            isActive = startsActive;
    }

    void OnClick()
    {
        if (enabled)
            value = !value;
    }

    void Set(bool state)
    {
        if (!started)
        {
            isActive = state;
            startsActive = state;
            return;
        }
        if (isActive == state)
            return;
        if (group != 0 && state)
            foreach (UIToggle other in list.ToArray())
                if (other != this && other.group == group)
                    other.Set(false);
        isActive = state;
        if (current == null)
        {
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }
}
