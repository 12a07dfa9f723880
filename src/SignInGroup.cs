using UnityEngine;

/// <summary>
/// The check-in days of a month: a row a day with its number, its reward and a mark once checked
/// in (the days before the count of check-ins).
/// </summary>
public class SignInGroup : UIGroup
{
    RowList days;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        days = new RowList(_parent, "Panel/Grd_Day/Day");
    }

    public void RefreshList(SignRwdInfo _info, RefSignInInfo _reference, int _signedCount)
    {
        sid = _info.month;
        days.Clear();
        for (int i = 0; i < _info.dayRewards.Count; i++)
        {
            GameObject row = days.AddRow();
            row.GetChildControl<UILabelEx>("Lbl_Day").text = (i + 1).ToString();
            row.GetChildControl<Transform>("Spt_Signed").gameObject.SetActive(i < _signedCount);
            ItemGroup reward = new ItemGroup();
            reward.InitGroup(row.GetChildControl<Transform>("Item").gameObject);
            reward.SetGroupValue(_info.dayRewards[i].Count > 0 ? _info.dayRewards[i][0] : null);
            reward.UseItemTips();
        }
    }
}
