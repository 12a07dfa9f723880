// Stand-in for the NGUI library (not NGUI's API): UIScreen, the screen as the host sees it. It lists
// the UI's visible labels and clickable objects by path, and clicks and types into them.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public static class UIScreen
{
    static readonly Regex markup = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisuc]|/?sub|/?sup|url=[^\]]*|/url)\]");

    /// <summary>`path: text` for each enabled label with visible text and `path [button]` for each
    /// object with an enabled UIButton, UIEventListener, UIEventTrigger or UIToggle, and `path [input]`
    /// for each enabled UIInput, in hierarchy order.</summary>
    public static IEnumerable<string> Describe()
    {
        foreach (KeyValuePair<string, GameObject> entry in Objects())
        {
            GameObject go = entry.Value;
            UILabel label = NGUITools.Existing<UILabel>(go);
            if (label != null && label.enabled && Alpha(go) > 0.01f)
            {
                string text = markup.Replace(label.text, "").Replace('\n', ' ').Trim();
                if (text.Length > 0)
                    yield return entry.Key + ": " + text;
            }
            if (Clickable(go))
                yield return entry.Key + " [button]";
            UIInput input = NGUITools.Existing<UIInput>(go);
            if (input != null && input.enabled)
                yield return entry.Key + " [input]";
        }
    }

    /// <summary>The active object at that path (names from the root joined by '/'), or null.</summary>
    public static GameObject Find(string path)
    {
        foreach (KeyValuePair<string, GameObject> entry in Objects())
            if (entry.Key == path)
                return entry.Value;
        return null;
    }

    public static bool Click(string path)
    {
        GameObject go = Find(path);
        if (go == null)
            return false;
        UICamera.Notify(go, "OnClick", null);
        return true;
    }

    /// <summary>Types the text into the object's UIInput and submits it.</summary>
    public static bool Type(string path, string text)
    {
        GameObject go = Find(path);
        UIInput input = go != null ? NGUITools.Existing<UIInput>(go) : null;
        if (input == null)
            return false;
        input.value = text;
        input.Submit();
        return true;
    }

    /// <summary>Every active object with a UIPanel or UIRoot on it or above it, with its path.</summary>
    static IEnumerable<KeyValuePair<string, GameObject>> Objects()
    {
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
        {
            bool underUI = false;
            string path = null;
            for (Transform p = t; p != null; p = p.parent)
            {
                underUI |= NGUITools.Existing<UIPanel>(p.gameObject) != null || NGUITools.Existing<UIRoot>(p.gameObject) != null;
                path = path == null ? p.name : p.name + "/" + path;
            }
            if (underUI)
                yield return new KeyValuePair<string, GameObject>(path, t.gameObject);
        }
    }

    /// <summary>The alpha the object shows with: its own widget's or panel's times those above it.</summary>
    static float Alpha(GameObject go)
    {
        float alpha = 1f;
        for (Transform p = go.transform; p != null; p = p.parent)
        {
            UIRect rect = NGUITools.Existing<UIRect>(p.gameObject);
            if (rect != null)
                alpha *= rect.alpha;
        }
        return alpha;
    }

    static bool Clickable(GameObject go)
    {
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            if (mb is UIButton button)
            {
                if (button.isEnabled)
                    return true;
            }
            else if (mb.enabled && (mb is UIEventListener || mb is UIEventTrigger || mb is UIToggle))
                return true;
        }
        return false;
    }
}
