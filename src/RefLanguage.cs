using System;
using UnityEngine;

/// <summary>
/// The game's texts: one row a text key (ID, e.g. "$Win_CardTeam_LeaderSkill") with its Text,
/// whose {0} {1} … GetLang fills with its arguments. A key with no row shows as the key itself.
/// </summary>
public class RefLanguage : RefTable<string, RefLanguage>
{
    public string ID;
    public string Text;

    protected override string RowKey
    {
        get { return ID; }
    }

    public static string GetLang(string key, params object[] args)
    {
        RefLanguage row = Find(key);
        string text = row != null ? row.Text : key;
        if (args == null || args.Length == 0)
        {
            return text;
        }
        try
        {
            return string.Format(text, args);
        }
        catch (FormatException)
        {
            Debug.LogWarning("RefLanguage: text \"" + key + "\" does not take " + args.Length + " values");
            return text;
        }
    }

    internal static bool Has(string key)
    {
        return Find(key) != null;
    }
}
