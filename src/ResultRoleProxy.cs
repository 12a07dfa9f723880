/*
 * Drives one character slot on a battle result screen. The constructor binds the slot's child
 * widgets. SetData fills the portrait, quality frame and old level, turns old and new experience
 * into bar fractions, and sums the total gained across level boundaries. StartExpShow then
 * registers UpdateExp on WindowManager.onUpdate, which fills the bar over 1.5 seconds and bumps
 * the level label at each wrap, and StopEvent unregisters it. SetData must run before
 * StartExpShow, because the animation reads the totals it computes.
 */
using UnityEngine;

public class ResultRoleProxy
{
    private UISprite roleIcon;
    private UILabelEx lblLv;
    private UISprite quality;
    private UIProgressBarEx expBar;
    private UILabelEx lblExp;
    private UILabelEx lblLvUp;

    /// <summary>
    /// Fractions of the upgrade experience for the old and the new level.
    /// </summary>
    private float oldProgressPer;
    private float curProgressPer;

    private int showLv;
    private float showTime;
    private GameObject go;
    /// <summary>
    /// totalPer counts bar fills and goes past 1 when levels are gained; totalExp is the raw
    /// experience gained.
    /// </summary>
    private float totalPer;
    private float totalExp;

    private TweenAlpha lvUpTween;

    public ResultRoleProxy(GameObject _go)
    {
        go = _go;
        roleIcon = go.GetChildControl<UISprite>("Spt_Portrait");
        lblLv = go.GetChildControl<UILabelEx>("Lbl_Lv");
        quality = go.GetChildControl<UISprite>("Spt_Quality");
        expBar = go.GetChildControl<UIProgressBarEx>("UIPrg_Exp");
        lblExp = go.GetChildControl<UILabelEx>("UIPrg_Exp/Lbl_Exp");
        lblLvUp = go.GetChildControl<UILabelEx>("UIPrg_Exp/Lbl_LvUp");
        lvUpTween = go.GetChildControl<TweenAlpha>("UIPrg_Exp/Spt_Light");
    }

    public void SetData(ResultRoleInfo info)
    {
        go.SetActive(true);
        RefIcon.SetSprite(roleIcon, RefModel.GetModel(info.cardInfo.cardData.ModelID).GetIconID());
        RefIcon.SetSprite(quality, info.cardInfo.cardData.IsAwaken ? "FightAwakeIcon" : PluginSingleton<GeneralDefine>.Instance.GetCardQualityIcon(info.cardInfo.quality));
        // At Star_A_3 and above, the plain quality icon overwrites the awaken icon set on the line
        // before.
        if(info.cardInfo.quality >= (int)StarLv.Star_A_3)
        {
            RefIcon.SetSprite(quality, PluginSingleton<GeneralDefine>.Instance.GetCardQualityIcon(info.cardInfo.quality));
        }
        lblLv.text = info.oldLv.ToString();

        showLv = info.oldLv;
        showTime = 0;
        // Example: 50 experience toward a level needing 200 gives 0.25.
        oldProgressPer = (float)info.oldExp / RefCardExp.GetUpgradeExp(info.oldLv);
        curProgressPer = (float)info.curExp / RefCardExp.GetUpgradeExp(info.curLv);

        //由于float.E-9的存在导致控件有时候出现意想不到的效果，所以这里进行一个修正
        oldProgressPer = float.Parse(oldProgressPer.ToString("#0.00"));
        curProgressPer = float.Parse(curProgressPer.ToString("#0.00"));

        totalExp = 0;
        totalPer = 0;

        // Trace: old level 3 at 50/200 (0.25), new level 5 at 30/300 (0.1), level 4 needing 250.
        // i=0 adds 150 and 0.75, i=1 adds 250 and 1, i=2 adds 30 and 0.1, for totals of 430 and
        // 1.85.
        int awful = info.curLv - info.oldLv;
        if (awful == 0)
        {
            totalExp = info.curExp - info.oldExp;
            totalPer = curProgressPer - oldProgressPer;
        }
        else
        {
            for (int i = 0; i <= awful; i++)
            {
                if (i == 0)
                {
                    totalExp += (RefCardExp.GetUpgradeExp(info.oldLv) - info.oldExp);
                    totalPer += (1 - oldProgressPer);
                }
                else if (i == awful)
                {
                    totalExp += info.curExp;
                    totalPer += curProgressPer;
                }
                else
                {
                    totalExp += RefCardExp.GetUpgradeExp(info.oldLv + i);
                    totalPer += 1;
                }
            }
        }

        // With no current dungeon, the bar rests at the old progress and both labels are hidden.
        if (Singleton<DungeonMgr>.Instance.CurDungeon == null)
        {
            lblExp.text = "EXP+" + totalExp;
            lblExp.enabled = false;
            lblLvUp.enabled = false;
            expBar.value = oldProgressPer;
        }
        else if (totalExp == 0 && Singleton<DungeonMgr>.Instance.CurDungeon.dungeonType == DungeonType.TrailDungeon)
        {
            lblLvUp.text = "EXP MAX";
            lblExp.enabled = false;
            lblLvUp.enabled = true;
        }
        else
        {
            lblExp.text = "EXP+" + totalExp;
            lblExp.enabled = false;
            lblLvUp.enabled = false;
            expBar.value = oldProgressPer;

            // Because && binds tighter than ||, the label shows for an EndlessTower dungeon
            // whatever totalExp is, and for a card dungeon only when nothing was gained.
            if (totalExp == 0 && Singleton<DungeonMgr>.Instance.CurDungeon.dungeonType == DungeonType.cardDungeon || Singleton<DungeonMgr>.Instance.CurDungeon.dungeonType == DungeonType.EndlessTower)
            {
                lblExp.enabled = true;
            }
        }
    }

    public void StartExpShow()
    {
        // The animation starts only for a visible slot that actually gained experience.
        if (go.activeSelf && totalExp != 0)
        {
            EventDelegate.Add(WindowManager.Instance.onUpdate, UpdateExp);
        }
    }

    public void Hide()
    {
        go.SetActive(false);
    }

    public void StopEvent()
    {
        // Detaches UpdateExp from the shared update list, so the animation stops wherever it is.
        EventDelegate.Remove(WindowManager.Instance.onUpdate, UpdateExp);
    }

    void UpdateExp()
    {
        if (showTime < 1.5f)
        {
            // The bar advances by totalPer/1.5 per second, so the whole gain plays out over 1.5
            // seconds. With totalPer 1.85 at 60 frames per second, each frame adds about 0.021.
            float curProgress = totalPer / 1.5f * Time.deltaTime + expBar.value;
            // Each crossing of 1 counts as one level gained and flashes the level-up light.
            if (curProgress >= 1)
            {
                showLv += 1;
                lblLv.text = showLv.ToString();
                lblLvUp.enabled = true;
                lblExp.enabled = false;
                lvUpTween.ResetToBeginning();
                lvUpTween.PlayForward();
            }
            // Keeps only the overflow, so the bar restarts from the leftover fraction after a
            // level-up.
            curProgress %= 1;
            expBar.value = curProgress;
            showTime += Time.deltaTime;
        }
        else
        {
            // Once 1.5 seconds have passed, UpdateExp unregisters itself. The bar is not snapped
            // to curProgressPer.
            EventDelegate.Remove(WindowManager.Instance.onUpdate, UpdateExp);
            // The exp label comes back only if no level-up label is showing.
            lblExp.enabled = !lblLvUp.enabled;
            return;
        }
    }
}
