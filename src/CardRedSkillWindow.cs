/// <summary>
/// Desc:英雄红升星详细属性界面
/// </summary>
using UnityEngine;

/// <summary>
/// Popup that lists a card's red-star skill with its icon and three sub-skill descriptions,
/// colouring each sub-skill line green once the given red stage and level meet that sub-skill's
/// activation condition, else white.
/// </summary>
public class CardRedSkillWindow : BaseWindowWrapper<CardRedSkillWindow>
{
    public CardRedSkillWindow()
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        skillName = uiPrefab.GetChildControl<UILabelEx>("Lbl_Name");
        skillDesc = uiPrefab.GetChildControl<UILabelEx>("Lbl_Rule");
        skillIcon = uiPrefab.GetChildControl<UISprite>("Grid/Spt_Icon");
        skillOneDesc = uiPrefab.GetChildControl<UILabelEx>("Lbl_Content1");
        skillTwoDesc = uiPrefab.GetChildControl<UILabelEx>("Lbl_Content2");
        skillThreeDesc = uiPrefab.GetChildControl<UILabelEx>("Lbl_Content3");
    }
    /// <summary>
    /// Reads RefRedHeroSkill by card ID and fills name, rule and icon, then each sub-skill's
    /// level-1 description. The first two lines turn green only when the stage is strictly above
    /// its activation value: with Activation[0] = 2, stage 2 stays white and stage 3 is green. The
    /// third needs the stage to be at least Activation[2] and the red level to equal
    /// GeneralDefine.MaxRedLevel.
    /// </summary>
    public void OpenSkillInfoWnd(int _cardID, int _redStage, int _redLevel)
    {
        RefRedHeroSkill refRedSkill = RefRedHeroSkill.GetRef(_cardID);
        skillName.text = refRedSkill.GetSkillName();
        skillDesc.text = refRedSkill.GetSkillDesc();
        RefIcon.SetSprite(skillIcon, refRedSkill.Icon);

        // SkillIdList and Activation are read at indexes 0 to 2, so the skill row must hold three
        // entries of each.
        RefSkillInfo refSkill = RefSkillInfo.GetRefSkillInfo(refRedSkill.SkillIdList[0]);
        skillOneDesc.text = refSkill.GetSkillDesc(1);
        skillOneDesc.color = _redStage > refRedSkill.Activation[0] ? Color.green : Color.white;

        refSkill = RefSkillInfo.GetRefSkillInfo(refRedSkill.SkillIdList[1]);
        skillTwoDesc.text = refSkill.GetSkillDesc(1);
        skillTwoDesc.color = _redStage > refRedSkill.Activation[1] ? Color.green : Color.white;

        refSkill = RefSkillInfo.GetRefSkillInfo(refRedSkill.SkillIdList[2]);
        skillThreeDesc.text = refSkill.GetSkillDesc(1);
        skillThreeDesc.color = _redStage >= refRedSkill.Activation[2] && _redLevel == PluginSingleton<GeneralDefine>.Instance.MaxRedLevel ? Color.green : Color.white;
        DoOpen();
    }

    UILabelEx skillName;
    UILabelEx skillDesc;
    UISprite skillIcon;
    UILabelEx skillOneDesc;
    UILabelEx skillTwoDesc;
    UILabelEx skillThreeDesc;

}
