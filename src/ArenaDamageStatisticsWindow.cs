using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The statistics of one or more fights: one row a fight with both sides' names and team power,
/// and their servers in a fight across servers.
/// </summary>
public class ArenaDamageStatisticsWindow : PopupWindow<ArenaDamageStatisticsWindow>
{
    RowList rows;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        rows = new RowList(uiPrefab, "UIGrid/Prefab_Record");
    }

    public void OpenResultInfoList(List<DamageRecordInfo> _records, bool _isReserver)
    {
        rows.Clear();
        foreach (DamageRecordInfo record in _records)
        {
            GameObject row = rows.AddRow();
            row.GetChildControl<UILabelEx>("Lbl_AttackName").text = record.attackName;
            row.GetChildControl<UILabelEx>("Lbl_DefendName").text = record.defendName;
            row.GetChildControl<UILabelEx>("Lbl_AttackPower").text = record.attackPower.ToString();
            row.GetChildControl<UILabelEx>("Lbl_DefendPower").text = record.defendPower.ToString();
            row.GetChildControl<UILabelEx>("Lbl_AttackServer").text = _isReserver ? record.attackServerName : string.Empty;
            row.GetChildControl<UILabelEx>("Lbl_DefendServer").text = _isReserver ? record.defendServerName : string.Empty;
        }
        DoOpen();
    }

    /// <summary>One fight; _isRoundTwo (the sky arena's second round) shows the same.</summary>
    public void OpenResultInfo(DamageRecordInfo _record, bool _isReserver, bool _isRoundTwo)
    {
        OpenResultInfoList(new List<DamageRecordInfo> { _record }, _isReserver);
    }

    /// <summary>A recorded fight's review.</summary>
    public void OpenRecoredInfo(core.FightReviewInfo.data _review, bool _isReserver = false)
    {
        core.FightReviewInfo.factionSideInfo attack = _review.challenger;
        core.FightReviewInfo.factionSideInfo defend = _review.defender;
        LoginMgr login = Singleton<LoginMgr>.Instance;
        OpenResultInfo(new DamageRecordInfo(attack.name, defend.name, login.GetIdAndServerName(attack.serverId), login.GetIdAndServerName(defend.serverId),
            attack.power, defend.power, null, null, false), _isReserver, false);
    }
}
