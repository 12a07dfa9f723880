using System.Collections.Generic;

/// <summary>
/// A line an NPC says: the message that starts it and its value, the guide
/// group it belongs to (0: any), the line that must come first (0: none) and the text key.
/// </summary>
public class RefNpcGuide : RefData<RefNpcGuide>
{
    public WinMsgType BeginCondition;
    public string BeginConditionValue = string.Empty;
    public int GuideGroupID;
    public int PreID;
    public string Dialogue;

    /// <summary>
    /// The lines by ID.
    /// </summary>
    public static Dictionary<int, RefNpcGuide> npcGuide
    {
        get { return Table; }
    }
}
