using System.Collections.Generic;

/// <summary>
/// A step of a guide group (BaseID, the group's first step): the message that starts it and the
/// one that ends it, with their values, the team level it is limited
/// to (0: any), how it shows (GuideType) and the widget it points at, the next step, and for a
/// group's first step the message that triggers the group and the cards it keeps in reserve.
/// </summary>
public class RefGuide : RefData<RefGuide>
{
    public int BaseID;
    public int NextID;
    public WinMsgType BeginContidion;
    public string BeginConditionValue = string.Empty;
    public WinMsgType EndContidion;
    public string EndContidionValue = string.Empty;
    public int RestrictLevel;
    public List<GuideType> GuideType = new List<GuideType>();
    public string ClickWindow = string.Empty;
    public string ClickWidget = string.Empty;
    public WinMsgType GroupCondition;
    public string GroupConditionValue = string.Empty;
    public List<int> ReserveCard = new List<int>();

    /// <summary>
    /// The steps by ID.
    /// </summary>
    public static Dictionary<int, RefGuide> guide
    {
        get { return Table; }
    }

    public static RefGuide GetGuide(int id)
    {
        return Find(id);
    }
}
