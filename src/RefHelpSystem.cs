using System.Collections.Generic;

/// <summary>
/// A help topic: its title and rule text (language keys); isLable "0" for a topic, anything else
/// for a plain header.
/// </summary>
public class RefHelpSystem : RefData<RefHelpSystem>
{
    public string Title;
    public string Content;
    public string isLable = "0";

    /// <summary>
    /// The topics by ID.
    /// </summary>
    public static Dictionary<int, RefHelpSystem> helpsystem
    {
        get { return Table; }
    }
}
