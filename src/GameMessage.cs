using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The texts the game shows, read from the language table (RefLanguage): GetLang fills a text's
/// {0} {1} … with its arguments, GetDesc writes a count with its unit, ShowMessage shows a text as
/// a passing tip, ShowSystemNotice as a tip, a popup or the guide NPC's line. A key with no row
/// shows as the key; each such key is logged once a session (between Init and Clear).
/// </summary>
public class GameMessage : PluginSingleton<GameMessage>
{
    private static readonly HashSet<string> missing = new HashSet<string>();

    public void Init()
    {
        missing.Clear();
    }

    public void Clear()
    {
        missing.Clear();
    }

    public static string GetLang(string key, params object[] args)
    {
        if (string.IsNullOrEmpty(key))
        {
            return string.Empty;
        }
        if (!RefLanguage.Has(key) && missing.Add(key))
        {
            Debug.Log("GameMessage: no text for \"" + key + "\"");
        }
        return RefLanguage.GetLang(key, args);
    }

    /// <summary>
    /// Shows the text of key, filled with args, as a tip in the middle of the screen.
    /// </summary>
    public static void ShowMessage(string key, params object[] args)
    {
        ShowSystemNotice(GetLang(key, args));
    }

    /// <summary>
    /// Shows a text as a system notice: a popup to confirm (WARNING_POPUP), the guide NPC saying
    /// it (NPC_Guide), or else a tip that fades (Text; Smeag, the line across the top, shows the
    /// same way here).
    /// </summary>
    public static void ShowSystemNotice(string text, MessageWindowType type = MessageWindowType.Text)
    {
        switch (type)
        {
            case MessageWindowType.WARNING_POPUP:
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(text);
                break;
            case MessageWindowType.NPC_Guide:
                BaseWindowWrapper<NpcGuideWindow>.instance.OpenNpcGuide(text);
                break;
            default:
                BaseWindowWrapper<CenterTipsWindow>.instance.AddFadeTips(Color.white, text);
                break;
        }
    }

    /// <summary>
    /// Shows the text of key as a system notice (a reply's result code passes its name as the key).
    /// </summary>
    public static void ShowSystemNoticeEx(string key, MessageWindowType type = MessageWindowType.Text)
    {
        ShowSystemNotice(GetLang(key), type);
    }

    /// <summary>
    /// The text of key with {0} replaced by value written in unit, e.g. "Buy energy 3 times a
    /// day". The unit's text holds the singular and, after a '|', the plural form; usePlural
    /// false keeps the singular for any count.
    /// </summary>
    public static string GetDesc(string key, int value, PluralUnit unit, bool usePlural = true)
    {
        string count = value.ToString();
        if (unit != PluralUnit.None)
        {
            string[] forms = GetLang("PluralUnit_" + unit).Split('|');
            count = string.Format(usePlural && value != 1 && forms.Length > 1 ? forms[1] : forms[0], value);
        }
        return GetLang(key, count);
    }

    /// <summary>
    /// The Russian form of a word for count n: one (1, 21, 31 …), few (2-4, 22-24 …) or many
    /// (0, 5-20, 25-30 …).
    /// </summary>
    public static string GetRuLang(int n, string one, string few, string many)
    {
        int lastTwo = Math.Abs(n) % 100;
        int last = lastTwo % 10;
        if (last == 1 && lastTwo != 11)
        {
            return one;
        }
        if (last >= 2 && last <= 4 && (lastTwo < 12 || lastTwo > 14))
        {
            return few;
        }
        return many;
    }
}
