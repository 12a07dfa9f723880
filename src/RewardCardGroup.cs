/*
 * Reward card display. A click opens the card's manual entry, with an empty related-card array,
 * when CardManualMgr has data for it. The rare-card effect "UI_Card_TopArticle" is started and
 * stopped on the group's parent.
 */
using UnityEngine;

public class RewardCardGroup : UIBaseCardGroup
{
    public override void SetCardGroupValue(CardInfo _card)
    {
        base.SetCardGroupValue(_card);
        SetOnClickCall(() =>
        {
            CardManualData cardManualData = PluginSingleton<CardManualMgr>.Instance.GetCardManualData(_card.cardData.ID);
            if (cardManualData != null)
            {
                CardManualDetailWindow.instance.OpenWindow(cardManualData, new CardManualData[0]);
            }
        }, false);
    }
    public void PlayRareCardEffect(BaseWindow window)
    {
        UIWidgetEffect.BeginEffect(window, "UI_Card_TopArticle", parent, false);
    }
    public void StopRareCardEffect()
    {
        UIWidgetEffect.StopEffect(parent);
    }
}
