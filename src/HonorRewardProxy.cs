using UnityEngine;

/// <summary>
/// A row of the honor arena's reward table: a range of ranks and the rewards of its mail.
/// </summary>
public class HonorRewardProxy : UIProxy
{
    readonly ActivityRewardGroup row = new ActivityRewardGroup();

    public HonorRewardProxy(GameObject _go) : base(_go)
    {
        row.InitGroup(_go);
    }

    public void SetData<T>(RefRankPrize<T> _prize) where T : RefRankPrize<T>
    {
        go.SetActive(true);
        RankRewardInfo info = new RankRewardInfo();
        info.SetData(RefMail.GetRef(_prize.MailID).PrizeID, _prize.RankUpperLimit, _prize.RankLowerLimit);
        row.SetGroupValue(info);
    }
}
