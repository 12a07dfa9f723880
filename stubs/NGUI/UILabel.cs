// Stand-in for the NGUI library: UILabel, a text widget. Nothing is drawn: it holds its text and colours.
using UnityEngine;

public class UILabel : UIWidget
{
    string label = "";

    public int fontSize = 20;
    public Color effectColor = Color.black;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);

    public string text
    {
        get { return label; }
        set { label = value ?? ""; }
    }

    /// <summary>The size the text would print at, each character half the font size wide and a line the font size high.</summary>
    public Vector2 printedSize
    {
        get
        {
            if (label.Length == 0)
                return Vector2.zero;
            string[] lines = label.Split('\n');
            int longest = 0;
            foreach (string line in lines)
                longest = Mathf.Max(longest, line.Length);
            return new Vector2(longest * fontSize * 0.5f, lines.Length * fontSize);
        }
    }

    public void UpdateNGUIText() { }

    /// <summary>Nothing is drawn, so a click on the label is a click on its link ([url=LINK]), if it
    /// has one.</summary>
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        int start = label.IndexOf("[url=");
        int end = start < 0 ? -1 : label.IndexOf(']', start);
        return end < 0 ? null : label.Substring(start + 5, end - start - 5);
    }
}
