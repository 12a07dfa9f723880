using System.Collections.Generic;

/// <summary>
/// A red-upgrade stage of a card (ID = card id × 100 + stage): the attributes it raises, one a
/// level of the stage, and by how much; what a step of the stage costs (uniform items).
/// </summary>
public class RefRedUpGrade : RefData<RefRedUpGrade>
{
    public List<BuffType> AttributeTypeList = new List<BuffType>();
    public List<float> AttributeValueList = new List<float>();
    public List<int> CostItemList = new List<int>();
    public List<int> CostCountList = new List<int>();

    public static RefRedUpGrade GetRef(int id)
    {
        return Find(id);
    }

    /// <summary>
    /// The attribute the index-th level of the stage raises, and by how much.
    /// </summary>
    public AttrInfo GetSingleAttrInfo(int index)
    {
        return new AttrInfo(AttributeTypeList[index], index < AttributeValueList.Count ? AttributeValueList[index] : 0f);
    }

    /// <summary>
    /// The name of a red stage ("RedStage_" + stage of the language table).
    /// </summary>
    public static string GetStageName(int stage)
    {
        return GameMessage.GetLang("RedStage_" + stage);
    }
}
