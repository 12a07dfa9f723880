/*
 * Shows one player addition buff as an icon whose press and release show and hide a tooltip with
 * its name, introduction and description. InitGroup must run before SetGroupValue, which relies on
 * the trigger and sprite that InitGroup finds.
 */
using UnityEngine;

public class BuffGroup : UIGroup
{
    public UISprite buffIcon;
    public RefPlayerAdditionBuff additionBuff;
    public BuffGroup()
    {
    }

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        this.groupButton = this.parent.AddMissingComponent<UIEventTrigger>();
        this.buffIcon = this.parent.GetChildControl<UISprite>("Spt_Item");
    }

    public void SetGroupValue(int _buffId)
    {
        this.sid = _buffId;
        this.additionBuff = RefPlayerAdditionBuff.GetAdditionBuff(_buffId);
        // An id with no buff entry hides the whole group and skips the icon and the handlers.
        this.parent.SetActive(this.additionBuff != null);
        if(this.additionBuff == null)
            return;

        RefIcon.SetSprite(this.buffIcon, this.additionBuff.IconId);
        EventDelegate.Set(this.groupButton.onPress, this.PressSkill);
        EventDelegate.Set(this.groupButton.onRelease, this.ReleaseSkill);
    }

    private void PressSkill()
    {
        ItemToolTips.Instance.ShowItemTips(this.parent, UIWidget.Pivot.Right, this.additionBuff.IconId, GameMessage.GetLang(this.additionBuff.Name), GameMessage.GetLang(this.additionBuff.Introduce), GameMessage.GetLang(this.additionBuff.Describe));
    }

    private void ReleaseSkill()
    {
        ItemToolTips.Instance.HideToolTips();
    }
}
