using UnityEngine;

/// <summary>
/// A fighter's head on a fight screen: portrait, quality, star level, and its life and energy
/// bars, which follow the fight.
/// </summary>
public class CombatViewGroup : UIGroup
{
    public UISprite portrait;
    public UISprite quality;
    public UILabelEx starLevel;
    public UIProgressBar lifebar;
    public UIProgressBar energyBar;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        groupButton = NGUITools.AddMissingComponent<UIEventTrigger>(_parent);
        portrait = _parent.GetChildControl<UISprite>("Spt_Portrait");
        quality = _parent.GetChildControl<UISprite>("Spt_Quality");
        starLevel = _parent.GetChildControl<UILabelEx>("Lbl_StarLevel");
        lifebar = _parent.GetChildControl<UIProgressBar>("UIPrg_Hp");
        energyBar = _parent.GetChildControl<UIProgressBar>("UIPrg_Energy");
    }

    /// <summary>Shows the fighter with full bars; null shows an empty head.</summary>
    public virtual void SetCardGroupValue(CardInfo _card)
    {
        sid = _card != null ? _card.sId : 0;
        RefIcon.SetSprite(portrait, _card != null ? RefModel.GetModel(_card.cardData.ModelID).GetIconID() : string.Empty);
        RefIcon.SetSprite(quality, _card != null ? PluginSingleton<GeneralDefine>.Instance.GetCardQualityIcon(_card.quality) : string.Empty);
        starLevel.text = _card != null ? _card.starLevel.ToString() : string.Empty;
        lifebar.value = 1f;
        energyBar.value = 1f;
    }

    public void LifeProgress(int _curHp, int _totalHp)
    {
        lifebar.value = _totalHp > 0 ? (float)_curHp / _totalHp : 0f;
    }

    /// <summary>The energy bar shows the share; the speed is how fast it fills, which takes no time here.</summary>
    public void EnergyProgress(float _percentage, float _speedFactor)
    {
        energyBar.value = _percentage;
    }
}
