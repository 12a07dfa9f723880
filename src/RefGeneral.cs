using System.Globalization;

/// <summary>
/// A named value of the general config (open levels, item ids, texture names …), read as an
/// int, a float or a string; a name with no row, or a value that is not of the kind asked, gives
/// the default.
/// </summary>
public class RefGeneral : RefTable<string, RefGeneral>
{
    public string Name;
    public string Value;

    protected override string RowKey
    {
        get { return Name; }
    }

    public static int GetIntValue(string name, int defaultValue = 0)
    {
        RefGeneral row = Find(name);
        int value;
        return row != null && int.TryParse(row.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public static float GetFloatValue(string name, float defaultValue = 0f)
    {
        RefGeneral row = Find(name);
        float value;
        return row != null && float.TryParse(row.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public static string GetStringValue(string name, string defaultValue = "")
    {
        RefGeneral row = Find(name);
        return row != null ? row.Value : defaultValue;
    }
}
