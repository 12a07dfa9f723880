using System.Collections.Generic;
using LitJson;

/// <summary>
/// One config table: the rows of data/Config/&lt;table&gt;.json (a JSON array, one object a row, its
/// keys the row's public fields), kept in file order and by each row's key. RefDataMgr.Init loads
/// every table; a lookup of a key with no row gives null.
/// </summary>
public abstract class RefTable<TKey, T> where T : RefTable<TKey, T>
{
    private static List<T> rows = new List<T>();
    private static Dictionary<TKey, T> table = new Dictionary<TKey, T>();

    /// <summary>
    /// The value the row is found by.
    /// </summary>
    protected abstract TKey RowKey { get; }

    /// <summary>
    /// The rows in file order.
    /// </summary>
    protected static List<T> Rows
    {
        get { return rows; }
    }

    /// <summary>
    /// The rows by key.
    /// </summary>
    protected static Dictionary<TKey, T> Table
    {
        get { return table; }
    }

    protected static T Find(TKey key)
    {
        T row;
        return key != null && table.TryGetValue(key, out row) ? row : null;
    }

    /// <summary>
    /// Replaces the table's rows with those of json; a later row with the same key replaces the
    /// earlier one in the lookup.
    /// </summary>
    internal static void Load(string json)
    {
        rows = JsonMapper.ToObject<List<T>>(json) ?? new List<T>();
        table = new Dictionary<TKey, T>();
        foreach (T row in rows)
        {
            table[row.RowKey] = row;
        }
    }
}
