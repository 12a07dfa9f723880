/// <summary>
/// An attribute and how much is added to it (a red stage's gain, or their sum).
/// </summary>
public class AttrInfo
{
    public BuffType buffType;
    public float AttrValue;

    public AttrInfo(BuffType _buffType, float _value)
    {
        buffType = _buffType;
        AttrValue = _value;
    }

    public string GetName()
    {
        return RefUniformItem.GetAttributeName(buffType);
    }

    /// <summary>
    /// "Name +value".
    /// </summary>
    public string GetDesc()
    {
        return GetName() + " +" + AttrValue;
    }
}
