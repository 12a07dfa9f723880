/*
 * One slot in a hire list that shows a friend's mercenary card with its price and the friend's
 * name on top of the base team card group. It also marks the card against the normal team for
 * selection, duplicate members and fate.
 */
using c2g;
using UnityEngine;

public class HireProxy : UIChangeTeamGroup
{
	public FriendMercenaryCard hireInfo;

	private UILabelEx lblSpend;

	public override void InitGroup(GameObject _parent)
	{
		base.InitGroup(_parent);
		// Adds a UIEventTrigger if the slot has none, so SetOnClickCall always has a click list to
		// fill.
		groupButton = NGUITools.AddMissingComponent<UIEventTrigger>(_parent);
		lblSpend = _parent.GetChildControl<UILabelEx>("Lbl_Spend");
	}

	public void SetCardGroupValue(FriendMercenaryCard _info)
	{
		// A null card hides the slot, sets sid to 0 and clears the group; otherwise the base fills
		// the card before price and name are set.
		sid = ((_info == null) ? 0 : _info.cid);
		parent.SetActive(_info != null);
		hireInfo = _info;
		if (_info == null)
		{
			ClearGroup();
		}
		else
		{
			base.SetCardGroupValue(_info);
			lblSpend.text = _info.price.ToString();
			cardName.text = _info.friendName;
		}
	}

	public void SetOnClickCall(EventDelegate.Callback _callback)
	{
		// Clearing first leaves exactly one click handler, even when the slot is reused for
		// another card.
		groupButton.onClick.Clear();
		EventDelegate.Add(groupButton.onClick, _callback);
	}

	public void Refresh()
	{
		// card comes from the base group. A card already in the team gets "SelectIcon", a card
		// that matches existing members is greyed, and the fate toggle shows whether adding it
		// would open a fate.
		if (card != null)
		{
			SetCheckSprite(PluginSingleton<CardTeamMgr>.Instance.normalTeam.IsExistTeamBySid(card.sId) ? "SelectIcon" : string.Empty);
			portraitSprite.color = (PluginSingleton<CardTeamMgr>.Instance.normalTeam.CheckSameMembers(card) ? Color.gray : Color.white);
			toggleFate.value = PluginSingleton<CardTeamMgr>.Instance.normalTeam.CheckWillOpenFate(card);
		}
	}
}
