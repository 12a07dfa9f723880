/*
 * Shows the result of a red-star upgrade. OpenUpRedWindow compares the card's total red attributes
 * one stage back against the current stage, names both stages, shows which sub-skill this step
 * unlocked and builds a 3D model preview. OnInitUIControlLogic must have bound the five attribute
 * rows and the skill and avatar controls before that. OnClose destroys the preview and drops the
 * reference, so each open creates a fresh one.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardUpRedUpWindow : BaseWindowWrapper<CardUpRedUpWindow>
{
    /// <summary>
    /// Number of attribute rows in the prefab; the three label arrays below are sized by it and
    /// unused rows are hidden.
    /// </summary>
    const int MaxRedAttr = 5;
    /// <summary>
    /// Red level passed to GetUpRedTotalAttr once the card is at max red; otherwise 0 is passed.
    /// </summary>
    const int MaxRedLevel = 5;

    public CardUpRedUpWindow()
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        preGrade = uiPrefab.GetChildControl<UILabelEx>("Lbl_LvPast");
        nowGrade = uiPrefab.GetChildControl<UILabelEx>("Lbl_Lv");
        for (int i = 0; i < MaxRedAttr; i++)
        {
            // Rows are named with a 1-based suffix, so i = 0 binds Lbl_Name1, Lbl_Num1 and
            // Lbl_NextNum1.
            redAttr[i] = uiPrefab.GetChildControl<UILabelEx>("Lbl_Name" + (i + 1));
            preRedAttr[i] = uiPrefab.GetChildControl<UILabelEx>("Lbl_Num" + (i + 1));
            nowRedAttr[i] = uiPrefab.GetChildControl<UILabelEx>("Lbl_NextNum" + (i + 1));
        }

        unlockSkil = uiPrefab.GetChildControl<Transform>("Skill").gameObject;
        skillIcon = uiPrefab.GetChildControl<UISprite>("Skill/Spt_Icon");
        skillName = uiPrefab.GetChildControl<UILabelEx>("Skill/Lbl_Name");
        skillDesc = uiPrefab.GetChildControl<UILabelEx>("Skill/Lbl_Desc");
        avatar = uiPrefab.GetChildControl<UITexture>("Texture_Guardian");
        avatarControl = uiPrefab.GetChildControl<Transform>("Texture_Guardian").gameObject;
    }

    protected override void OnClose()
    {
        base.OnClose();

        ModelPreviewManager.Instance.DestroyModelPreview(modelPreview, avatarControl, avatar);
        modelPreview = null;
    }

    public void OpenUpRedWindow(CardInfo _currendCard)
    {
        // Awakened cards look up all red-star data under their ConnectionID instead of their own
        // ID.
        int cardId = _currendCard.cardData.IsAwaken ? _currendCard.cardData.ConnectionID : _currendCard.cardData.ID;
        Dictionary<BuffType, AttrInfo> preAttr = _currendCard.GetUpRedTotalAttr(cardId, _currendCard.redStage - 1, _currendCard.IsRedUpMax() ? MaxRedLevel : 0);
        Dictionary<BuffType, AttrInfo> nowAttr = _currendCard.GetUpRedTotalAttr(cardId, _currendCard.redStage, _currendCard.IsRedUpMax() ? MaxRedLevel : 0);
        // Grade rows are keyed cardId * 100 + stage. Card 1203 at redStage 3 reads row 120302 when
        // not maxed, and row 120303 when maxed.
        RefRedUpGrade refGrade = RefRedUpGrade.GetRef(cardId * 100 + (_currendCard.IsRedUpMax() ? _currendCard.redStage : _currendCard.redStage - 1));
        List<BuffType> attrList = new List<BuffType>();
        // Keeps each attribute type once, in order of first appearance, so one type listed twice
        // fills one row.
        for (int i = 0; i < refGrade.AttributeTypeList.Count; i++)
        {
            if (!attrList.Contains(refGrade.AttributeTypeList[i]))
            {
                attrList.Add(refGrade.AttributeTypeList[i]);
            }
        }
        for (int i = 0; i < attrList.Count; i++)
        {
            redAttr[i].gameObject.SetActive(true);
            redAttr[i].text = GameMessage.GetLang(attrList[i].ToString() + "_UpGrade");
            // A type missing from the previous totals shows "0". The current totals are indexed
            // directly, so they must contain every listed type.
            preRedAttr[i].text = preAttr.ContainsKey(attrList[i]) ? preAttr[attrList[i]].AttrValue.ToString() : "0";
            nowRedAttr[i].text = nowAttr[attrList[i]].AttrValue.ToString();
        }
        for (int i = attrList.Count; i < MaxRedAttr; i++)
        {
            redAttr[i].gameObject.SetActive(false);
            redAttr[i].text = string.Empty;
            preRedAttr[i].text = string.Empty;
            nowRedAttr[i].text = string.Empty;
        }
        preGrade.text = RefRedUpGrade.GetStageName(_currendCard.redStage - 1);
        nowGrade.text = RefRedUpGrade.GetStageName(_currendCard.redStage);
        // At max red the left label shows the current stage and the right one shows the max text,
        // replacing the two names set just above.
        if (_currendCard.IsRedUpMax())
        {
            preGrade.text = RefRedUpGrade.GetStageName(_currendCard.redStage);
            nowGrade.text = GameMessage.GetLang("RedUpLevelMax");
        }

        RefRedHeroSkill refSkillData = RefRedHeroSkill.GetRef(cardId);
        skillName.text = refSkillData.GetSkillName();
        RefIcon.SetSprite(skillIcon, refSkillData.Icon);
        int skillId = 0;
        // A sub-skill counts as just unlocked when the stage is one past its activation value.
        // With Activation[1] = 4, stage 5 picks the second skill. Later checks overwrite earlier
        // ones, and max red always picks the third. A result of 0 hides the skill panel.
        if (_currendCard.redStage == refSkillData.Activation[0] + 1)
        {
            skillId = refSkillData.SkillIdList[0];
        }
        if (_currendCard.redStage == refSkillData.Activation[1] + 1)
        {
            skillId = refSkillData.SkillIdList[1];
        }
        if (_currendCard.IsRedUpMax())
        {
            skillId = refSkillData.SkillIdList[2];
        }
        unlockSkil.SetActive(skillId != 0);
        if (skillId != 0)
        {
            RefSkillInfo refSkill = RefSkillInfo.GetRefSkillInfo(skillId);
            skillDesc.text = refSkill.GetSkillDesc(1);
        }
        RefCard refCardData = RefCard.GetCardData(cardId);
        modelPreview = ModelPreviewManager.Instance.CreateModelPreview(refCardData, avatar, isAutoPlayAni: false);
        if (modelPreview != null)
        {
            // Click and drag on the avatar are only wired when a preview was created.
            UIEventListener.Get(avatarControl).onClick = modelPreview.ClickAvatar;
            UIEventListener.Get(avatarControl).onDrag = modelPreview.DragAvatar;
        }
        UIWidgetEffect.BeginEffect(this, "UI_UpRedBG", uiPrefab);
        DoOpen();
    }

    UILabelEx preGrade;
    UILabelEx nowGrade;
    UILabelEx[] redAttr = new UILabelEx[MaxRedAttr];
    UILabelEx[] preRedAttr = new UILabelEx[MaxRedAttr];
    UILabelEx[] nowRedAttr = new UILabelEx[MaxRedAttr];
    GameObject unlockSkil;
    UISprite skillIcon;
    UILabelEx skillName;
    UILabelEx skillDesc;

    ModelPreview modelPreview;
    UITexture avatar;
    GameObject avatarControl;
}
