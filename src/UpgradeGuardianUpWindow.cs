/*
 * Shows a before-and-after comparison for a guardian level-up. Two GuardianInfo objects are built
 * from the current guardian's grow and tame levels and the player's team level, one at the old
 * level and one at the new. Their level names, fixed stats and ratio stats fill paired labels that
 * are cached in OnInitUIControlLogic, which must run before OpenUpgradeWindow. A skill panel
 * appears only when the new level unlocks more passive skills. The avatar texture comes from the
 * guardian model's material, and then the effect plays and the window opens.
 */
using UnityEngine;
using core;

public class UpgradeGuardianUpWindow : BaseWindowWrapper<UpgradeGuardianUpWindow>
{
    /// <summary>
    /// Each pre/now pair shows the same stat at the old level and the new level side by side.
    /// </summary>
    UILabelEx   preGrade;
    UILabelEx   nowGrade;
    UILabelEx   preHp;
    UILabelEx   nowHp;
    UILabelEx   preAtk;
    UILabelEx   nowAtk;
    UILabelEx   preDefence;
    UILabelEx   nowDefence;
    UILabelEx   preDamage;
    UILabelEx   nowDamage;
    UILabelEx   preReduce;
    UILabelEx   nowReduce;
    /// <summary>
    /// Container for the skill icon, name and description, shown or hidden as one unit.
    /// </summary>
    GameObject  unlockSkil;
    UISprite    skillIcon;
    UILabelEx   skillName;
    UILabelEx   skillDesc;

    UITexture   avatar;
    ModelPreview preview;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        // Child paths must match the prefab hierarchy. Numbered labels 1 to 5 map to HP, attack,
        // defence, damage and reduce in OpenUpgradeWindow.
        preGrade = uiPrefab.GetChildControl<UILabelEx>("Lbl_LvPast");
        nowGrade = uiPrefab.GetChildControl<UILabelEx>("Lbl_Lv");
        preHp = uiPrefab.GetChildControl<UILabelEx>("Lbl_Num1");
        nowHp = uiPrefab.GetChildControl<UILabelEx>("Lbl_NextNum1");
        preAtk = uiPrefab.GetChildControl<UILabelEx>("Lbl_Num2");
        nowAtk = uiPrefab.GetChildControl<UILabelEx>("Lbl_NextNum2");
        preDefence = uiPrefab.GetChildControl<UILabelEx>("Lbl_Num3");
        nowDefence = uiPrefab.GetChildControl<UILabelEx>("Lbl_NextNum3");
        preDamage = uiPrefab.GetChildControl<UILabelEx>("Lbl_Num4");
        nowDamage = uiPrefab.GetChildControl<UILabelEx>("Lbl_NextNum4");
        preReduce = uiPrefab.GetChildControl<UILabelEx>("Lbl_Num5");
        nowReduce = uiPrefab.GetChildControl<UILabelEx>("Lbl_NextNum5");
        unlockSkil = uiPrefab.GetChildControl<Transform>("Skill").gameObject;
        skillIcon = uiPrefab.GetChildControl<UISprite>("Skill/Spt_Icon");
        skillName = uiPrefab.GetChildControl<UILabelEx>("Skill/Lbl_Name");
        skillDesc = uiPrefab.GetChildControl<UILabelEx>("Skill/Lbl_Desc");
        avatar = uiPrefab.GetChildControl<UITexture>("Texture_Guardian");
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    public void OpenUpgradeWindow(int _preLevel, int _nowLevel)
    {
        GuardianInfo preInfo = new GuardianInfo();
        GuardianInfo nowInfo = new GuardianInfo();
        // One Data object feeds both infos, and only its level changes between the two SetData
        // calls, so both sides use the same grow and tame levels.
        GuardianInfo.Data preData = new GuardianInfo.Data();

        preData.guardianId = PluginSingleton<GuardianMgr>.Instance.curGuardianInfo.guardian.ID;
        preData.level = _preLevel;
        preData.growLevel = PluginSingleton<GuardianMgr>.Instance.curGuardianInfo.data.growLevel;
        preData.tameLevel = PluginSingleton<GuardianMgr>.Instance.curGuardianInfo.data.tameLevel;
        preInfo.SetData(preData, PluginSingleton<PlayerInforMgr>.Instance.playerInfo.teamLevel);

        preData.level = _nowLevel;

        nowInfo.SetData(preData, PluginSingleton<PlayerInforMgr>.Instance.playerInfo.teamLevel);

        preGrade.text = preInfo.guardianLevel.GetName();
        nowGrade.text = nowInfo.guardianLevel.GetName();
        preHp.text = preInfo.GetFixedValue(BuffType.Life).ToString();
        nowHp.text = nowInfo.GetFixedValue(BuffType.Life).ToString();
        preAtk.text = preInfo.GetFixedValue(BuffType.PhysicalAttack).ToString();
        nowAtk.text = nowInfo.GetFixedValue(BuffType.PhysicalAttack).ToString();
        preDefence.text = preInfo.GetFixedValue(BuffType.PhysicalDefense).ToString();
        nowDefence.text = nowInfo.GetFixedValue(BuffType.PhysicalDefense).ToString();
        // Ratio values are in units of 1/10000: for example, 1500 becomes 0.15, which P2 formats
        // as 15.00%.
        preDamage.text = (preInfo.GetRatioValue(BuffType.INC_TOWER_ATTCK) / 10000f).ToString("P2") ;
        nowDamage.text = (nowInfo.GetRatioValue(BuffType.INC_TOWER_ATTCK) / 10000f).ToString("P2");
        preReduce.text = (preInfo.GetRatioValue(BuffType.INC_TOWER_DEFENCE) / 10000f).ToString("P2");
        nowReduce.text = (nowInfo.GetRatioValue(BuffType.INC_TOWER_DEFENCE) / 10000f).ToString("P2");

        int preUL = preInfo.guardianLevel.UnlockSkillCount;
        int nowUL = nowInfo.guardianLevel.UnlockSkillCount;

        // A higher unlock count means this level-up unlocked a skill, and the newest one is shown:
        // going from 1 to 2 reads PassiveSkillIDList[1]. Only that single skill appears, even if
        // the count rises by more than one.
        if (nowUL > preUL)
        {
            RefSkillInfo skillInfo = RefSkillInfo.GetRefSkillInfo(nowInfo.guardian.PassiveSkillIDList[nowUL - 1]);

            RefIcon.SetSprite(skillIcon, skillInfo.IconId);
            skillName.text = skillInfo.GetSkillName();
            skillDesc.text = skillInfo.GetSkillIntroduce(1);
            unlockSkil.SetActive(true);
        }
        else
        {
            unlockSkil.SetActive(false);
        }


        // 显示比之前高一级的守护兽
        Material mat = PluginSingleton<LocalAssetMgr>.Instance.Load_UIAsset<Material>(nowInfo.guardian.Model + ".mat");
        // If the material is not found, the avatar keeps whatever texture it already had.
        if (mat != null)
        {
            avatar.mainTexture = mat.mainTexture;
        }
        UIWidgetEffect.BeginEffect(this, "UI_shouhushou", uiPrefab, false);
        DoOpen(); 
    }
}
