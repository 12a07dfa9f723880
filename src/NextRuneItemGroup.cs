/// <summary>
/// A rune the card's next quality needs, in the preview of that quality.
/// </summary>
public class NextRuneItemGroup : ItemGroup
{
    public void SetData(RewardStruct _rune, CardInfo _card)
    {
        SetGroupValue(_rune);
        itemNumber.text = string.Empty;
        parent.SetActive(true);
    }
}
