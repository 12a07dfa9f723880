/*
 * Shows a fight's damage per side from its review items and keeps the record so the report button
 * can open the statistics for it. SetGroupValue has to run before ViewGuildFinalReport.
 */
using UnityEngine;

/// <summary>
/// A fight of a fight log: the damage each side did; its report button shows the fight's damage
/// statistics.
/// </summary>
public class UIPlayerFightGroup : UIGroup
{
    public UIButton viewReport;
    UILabelEx attackDamage;
    UILabelEx defendDamage;
    core.SimpleFightReview.data record;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        viewReport = _parent.GetChildControl<UIButton>("Btn_Report");
        attackDamage = _parent.GetChildControl<UILabelEx>("Lbl_AttackDamage");
        defendDamage = _parent.GetChildControl<UILabelEx>("Lbl_DefendDamage");
    }

    public void SetGroupValue(core.SimpleFightReview.data _record)
    {
        record = _record;
        parent.SetActive(true);
        float attack = 0f;
        float defend = 0f;
        foreach (core.FightReviewItem.data item in _record.items)
        {
            // Camp 0 counts as the attacker; every other camp counts as the defender.
            if (item.camp == 0)
                attack += item.damage;
            else
                defend += item.damage;
        }
        // F0 rounds to a whole number, e.g. 1234.6 shows as 1235.
        attackDamage.text = attack.ToString("F0");
        defendDamage.text = defend.ToString("F0");
    }

    public void ViewGuildFinalReport()
    {
        // Wraps the record in a review whose sides are empty, carrying only the damage data.
        core.FightReviewInfo.data review = new core.FightReviewInfo.data();
        review.challenger = new core.FightReviewInfo.factionSideInfo();
        review.defender = new core.FightReviewInfo.factionSideInfo();
        review.damageInfo = record;
        BaseWindowWrapper<ArenaDamageStatisticsWindow>.instance.OpenRecoredInfo(review, false);
    }
}
