using UnityEngine;

/// <summary>
/// A row of a player ranking: the rank (an icon for the first three), the player and his score.
/// A null player hides the row.
/// </summary>
public class PlayerRankGroup : UIGroup
{
    public UIPlayerGroup playerGroup = new UIPlayerGroup();
    UILabelEx ranking;
    UISprite rankIcon;
    UILabelEx score;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        ranking = _parent.GetChildControl<UILabelEx>("Lbl_Ranking");
        rankIcon = _parent.GetChildControl<UISprite>("Spt_Ranking");
        score = _parent.GetChildControl<UILabelEx>("Lbl_Score");
        playerGroup.InitGroup(_parent.GetChildControl<Transform>("Prefab_PlayerGroup").gameObject);
    }

    public virtual void SetGroupValue(ArenaOpponentInfo _arenaInfo)
    {
        sid = _arenaInfo != null ? _arenaInfo.cid : 0;
        parent.SetActive(_arenaInfo != null);
        if (_arenaInfo == null)
        {
            return;
        }
        ranking.text = _arenaInfo.ranking <= 3 ? string.Empty : GeneralDefine.GetRankString(_arenaInfo.ranking);
        RefIcon.SetSprite(rankIcon, _arenaInfo.ranking >= 1 && _arenaInfo.ranking <= 3 ? ArenaMgr.ArenaRankIcon[_arenaInfo.ranking] : "ArenaRankBg");
        score.text = _arenaInfo.score.ToString();
        playerGroup.SetGroupValue(_arenaInfo);
    }
}
