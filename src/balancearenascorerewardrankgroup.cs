/*
 * Fills one row of the balance arena score reward list from a RefBalanceCoinRise entry, showing
 * its score range and coin reward per time span, or hides the row when the entry is null.
 */
using c2g;
using UnityEngine;

/// <summary>
/// 竞技场排名奖励档次
/// </summary>
public class BalanceArenaScoreRewardRankGroup : UIGroup
{
	UILabelEx ranking;
	UILabelEx reward;

	public override void InitGroup(GameObject _parent)
	{
		base.InitGroup(_parent);
		// Adds a UIEventTrigger only if the row lacks one and stores it as the group's button.
		groupButton = NGUITools.AddMissingComponent<UIEventTrigger>(_parent);
		ranking = _parent.GetChildControl<UILabelEx>( "Lbl_RankNum" );
		reward = _parent.GetChildControl<UILabelEx>( "Lbl_RewardNum" );
	}

	public void SetGroupValue(RefBalanceCoinRise _Info, int  index = 0)
	{
		parent.SetActive(_Info != null);
		if (_Info == null)
			return;
		ranking.text = GameMessage.GetLang("$Balance_ScoreRewardRank", _Info.scoreMin, _Info.scoreMax );
		// second is divided by 60 before formatting, e.g. 120 gives 2.
		reward.text = GameMessage.GetLang("$Balance_ScoreReward", _Info.second/60, _Info.coin);
		// Index 0, also the default, replaces the range text with the open-ended variant that uses
		// only scoreMin.
		if(index == 0)
		{
			ranking.text = GameMessage.GetLang("$Balance_ScoreRewardRankLast", _Info.scoreMin);
		}
	}
}
