// Stand-in for the NGUI library: UIProgressBar and its kinds UISlider and UIScrollBar: a value from 0 to 1.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    float progress = 1f;

    /// <summary>The value, kept between 0 and 1; a change runs onChange.</summary>
    public float value
    {
        get { return progress; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == progress)
                return;
            progress = v;
            EventDelegate.Execute(onChange);
        }
    }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UIProgressBar { }
