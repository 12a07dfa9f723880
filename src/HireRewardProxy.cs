/*
 * Wraps one hire reward row: the constructor finds its two labels once, and SetData shows the row
 * with the friend's name in the localized "HireReward" text and the gold amount.
 */
using c2g;
using UnityEngine;

public class HireRewardProxy
{
	public GameObject go;

	private UILabelEx lblGold;

	private UILabelEx lblDesc;

	public HireRewardProxy(GameObject _go)
	{
		go = _go;
		lblGold = go.GetChildControl<UILabelEx>("Lbl_Gold");
		lblDesc = go.GetChildControl<UILabelEx>("Lbl_Title");
	}

	public void SetData(HireRewardInfo info)
	{
		go.SetActive(true);
		lblDesc.text = string.Format(GameMessage.GetLang("HireReward"), info.friendName);
		lblGold.text = info.rewardNum.ToString();
	}
}
