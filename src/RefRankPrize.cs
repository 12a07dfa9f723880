/// <summary>
/// A prize for the ranks RankUpperLimit (the best) to RankLowerLimit, brought by a mail (RefMail
/// id).
/// </summary>
public abstract class RefRankPrize<T> : RefData<T> where T : RefRankPrize<T>
{
    public int RankUpperLimit;
    public int RankLowerLimit;
    public int MailID;
}
