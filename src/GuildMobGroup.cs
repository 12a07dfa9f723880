/*
 * Fills one guild-level monster slot: level text, HP bar, a death marker and an optional boss
 * sign. Passing null hides the slot and clears it.
 */
using c2g;
using Config;
using UnityEngine;

public class GuildMobGroup : UIMobGroup
{
    public UILabelEx mobLevel;          // 怪兽等级.
    public UIProgressBar HPProgress;    // 怪兽血量.
    public GameObject death;            // 死亡显示.
    public Transform bossSign;          // BOSS显示

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        mobLevel = _parent.GetChildControl<UILabelEx>("Lbl_Lv");
        HPProgress = _parent.GetChildControl<UIProgressBar>("UIPrg_Hp");
        death = _parent.GetChildControl<Transform>("Lbl_Dead").gameObject;
        bossSign = _parent.GetChildControl<Transform>("Spt_Icon");
    }

    public void SetGroupValue(GuildLevelMobInfo _mobInfo, bool _isBoss)
    {
        // Hidden for null data, shown otherwise, before any field is filled.
        parent.SetActive(_mobInfo != null);
        if(_mobInfo == null)
        {
            ClearGroup();
            return;
        }

        SetGroupValue(_mobInfo.mobData, _isBoss);
        sid = _mobInfo != null ? _mobInfo.refreshData.ID : 0;
        mobLevel.text = _mobInfo.mobData.CardLevel.ToString();
        // HP ratio, e.g. curHp 250 of maxHp 1000 gives 0.25.
        HPProgress.value = (float)_mobInfo.curHp / (float)_mobInfo.maxHp;
        // Death marker shows at zero HP or below.
        death.SetActive(_mobInfo.curHp <= 0);
        // The boss sign is optional; without that child only the flag is skipped.
        if (bossSign != null)
        {
            bossSign.gameObject.SetActive(_isBoss);
        }
    }
}
