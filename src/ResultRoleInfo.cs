/// <summary>
/// A card's experience in a fight result (ResultRoleProxy): its level and experience before the
/// fight and now.
/// </summary>
public class ResultRoleInfo
{
    public CardInfo cardInfo;
    public int oldLv;
    public int oldExp;
    public int curLv;
    public int curExp;
}
