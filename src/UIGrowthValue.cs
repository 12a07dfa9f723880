using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A label that counts from its value to a target, a step each frame, and then runs onFinished: a
/// gain shows "+n", a trial's score the number alone.
/// </summary>
public class UIGrowthValue : MonoBehaviour
{
    public LabelType type = LabelType.Growth;
    public int currentValue;
    public int targetValue;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    int frames = 1;
    UILabel label;

    /// <summary>Counts the label from one value to the other in the given number of frames.</summary>
    public static UIGrowthValue Begin(UILabel _label, int _from, int _to, int _frames = 15, LabelType _type = LabelType.Growth)
    {
        UIGrowthValue growth = NGUITools.AddMissingComponent<UIGrowthValue>(_label.gameObject);
        growth.type = _type;
        growth.currentValue = _from;
        growth.frames = Mathf.Max(1, _frames);
        growth.SetTarget(_to);
        return growth;
    }

    public void SetTarget(int _target)
    {
        targetValue = _target;
        enabled = true;
    }

    void Update()
    {
        if (label == null)
        {
            label = GetComponent<UILabel>();
        }
        int step = Mathf.Max(1, Mathf.Abs(targetValue - currentValue) / frames);
        currentValue = currentValue < targetValue ? Mathf.Min(currentValue + step, targetValue) : Mathf.Max(currentValue - step, targetValue);
        label.text = type == LabelType.Growth ? "+" + currentValue : currentValue.ToString();
        if (currentValue == targetValue)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }
}
