/// <summary>
/// A fighter's damage total in the current fight, for the fight review.
/// </summary>
public class DamageInfo
{
    public CardInfo cardInfo;
    public int attackerSid;
    public int cardId;
    public float resultValue;

    public void AddValue(float value)
    {
        resultValue += value;
    }
}
