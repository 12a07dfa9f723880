// Stand-in for the NGUI library: UIInput, a text field. The host types into it (UIScreen.Type).
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public enum KeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

    public KeyboardType keyboardType = KeyboardType.Default;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string text = "";

    /// <summary>The text; a change runs onChange.</summary>
    public string value
    {
        get { return text; }
        set
        {
            value = value ?? "";
            if (text == value)
                return;
            text = value;
            EventDelegate.Execute(onChange);
        }
    }

    /// <summary>What the return key does: runs onSubmit.</summary>
    public void Submit()
    {
        EventDelegate.Execute(onSubmit);
    }
}
