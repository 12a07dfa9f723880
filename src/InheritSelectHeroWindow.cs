/*
 * Lets the player pick a card for UpgradeInheritWindow, in one of two modes: a card to use, or a
 * card to receive. OpenSelectUse and OpenSelectReceive reset the selection and set selectType
 * before DoOpen. OnOpen then reads selectType to choose the filter and sort order and rebuild the
 * list. A single marker transform, cardSelect, moves between list rows as they scroll, so it
 * always sits on the selected card. In use mode, cards for which
 * RecyleRecastGroup.GetExistTeamName returns a non-empty name are shown checked and cannot be
 * selected.
 */
using UnityEngine;

public class InheritSelectHeroWindow : BaseWindowWrapper<InheritSelectHeroWindow>
{
    UIButton btnClose;
    UILabelEx tip;
    WrapCardListViewer<UICardGroup> cardListView = new WrapCardListViewer<UICardGroup>();
    /// <summary>
    /// Shared highlight marker. It is reparented under whichever row currently shows selectCard and
    /// hidden when that row scrolls away or is reused for another card.
    /// </summary>
    Transform cardSelect;
    UIButton confirm;

    public enum SelectType
    {
        ToUse,
        ToReceive
    }

    /// <summary>
    /// Null until a row is clicked. The open methods disable confirm, and only ClickCardGroup
    /// enables it.
    /// </summary>
    CardInfo selectCard;
    SelectType selectType;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        btnClose = uiPrefab.GetChildControl<UIButton>("Btn_Close");
        EventDelegate.Add(btnClose.onClick, OnReturn);

        tip = uiPrefab.GetChildControl<UILabelEx>("Lbl_Tips");

        cardListView.Init(uiPrefab.GetChildControl<UIPanel>("UISv_CardList/Panel"));
        cardListView.ItemClickEvent = ClickCardGroup;
        cardListView.ItemWrapEnterEvent = CardEnterListView;
        cardListView.ItemWrapOutEvent = CardOutListView;
        cardSelect = uiPrefab.GetChildControl<Transform>("UISv_CardList/Spt_Select");

        confirm = uiPrefab.GetChildControl<UIButton>("Btn_Go");
        EventDelegate.Add(confirm.onClick, ConfirmSelect);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        // Depends on selectType having been set by OpenSelectUse or OpenSelectReceive before
        // DoOpen.
        switch (selectType)
        {
            case SelectType.ToUse:
                cardListView.Predicate = UpgradeInheritWindow.instance.PredicateUseCard;
                cardListView.Sort = SortUseCard;
                break;
            case SelectType.ToReceive:
                cardListView.Predicate = UpgradeInheritWindow.instance.PredicateReceiveCard;
                cardListView.Sort = SortReceiveCard;
                break;
        }
        cardListView.RefreshListView();
    }
    protected override void OnPreClose()
    {
        base.OnPreClose();
    }
    protected override void OnClose()
    {
        base.OnClose();
    }

    void ConfirmSelect()
    {
        // Hands selectCard back to the window for the current mode, then closes. Confirm is
        // enabled only after a click has set selectCard.
        switch (selectType)
        {
            case SelectType.ToUse:
                UpgradeInheritWindow.instance.SelectUseCard(selectCard);
                break;
            case SelectType.ToReceive:
                UpgradeInheritWindow.instance.SelectReceiveCard(selectCard);
                break;
        }
        DoClose();
    }

    /// <summary>
    /// Every comparison is reversed (c2 against c1), so larger values come first at each step: team
    /// index, quality, awaken flag, star level, level, StarLevel[1], then ID. For example, with
    /// equal team index and quality 5 for c1 against 3 for c2, 3.CompareTo(5) is -1, so c1 is
    /// placed first.
    /// </summary>
    private static int SortUseCard(CardInfo c1, CardInfo c2)
    {
        int result = CardTeamMgr.GetCardIndex(c2.sId).CompareTo(CardTeamMgr.GetCardIndex(c1.sId));
        if (result == 0)
        {
            result = c2.quality.CompareTo(c1.quality);
        }
        if (result == 0)
        {
            result = c2.cardData.IsAwaken.CompareTo(c1.cardData.IsAwaken);
        }
        if (result == 0)
        {
            result = c2.starLevel.CompareTo(c1.starLevel);
        }
        if (result == 0)
        {
            result = c2.level.CompareTo(c1.level);
        }
        if (result == 0)
        {
            result = c2.cardData.StarLevel[1].CompareTo(c1.cardData.StarLevel[1]);
        }
        if (result == 0)
        {
            result = c2.cardData.ID.CompareTo(c1.cardData.ID);
        }
        return result;
    }
    /// <summary>
    /// Quality, awaken flag and level sort ascending, so lower values come first. Star level and ID
    /// then sort descending. For example, quality 2 against 4 gives -1, which puts the quality-2
    /// card first.
    /// </summary>
    private static int SortReceiveCard(CardInfo c1, CardInfo c2)
    {
        int result = c1.quality.CompareTo(c2.quality);
        if (result == 0)
        {
            result = c1.cardData.IsAwaken.CompareTo(c2.cardData.IsAwaken);
        }
        if (result == 0)
        {
            result = c1.level.CompareTo(c2.level);
        }
        if (result == 0)
        {
            result = c2.starLevel.CompareTo(c1.starLevel);
        }
        if (result == 0)
        {
            result = c2.cardData.ID.CompareTo(c1.cardData.ID);
        }
        return result;
    }
    private void CardOutListView(UICardGroup _group, CardInfo _card, int _index)
    {
        // Reference comparison. When the row holding the selected card scrolls out, the marker is
        // hidden rather than left on a recycled row.
        if (_card == selectCard)
        {
            cardSelect.gameObject.SetActive(false);
        }
    }
    private void CardEnterListView(UICardGroup _group, CardInfo _card, int _index)
    {
        switch (selectType)
        {
            case SelectType.ToUse:
                // In use mode, a card with a team name is shown checked. The early return skips
                // the marker handling, because such a card can never be the selection.
                string exitTeamName = RecyleRecastGroup.GetExistTeamName(_card.sId);
                if (!string.IsNullOrEmpty(exitTeamName))
                {
                    _group.checkedSprite.gameObject.SetActive(true);
                    return;
                }
                break;
        }
        _group.checkedSprite.gameObject.SetActive(false);
        // The marker is attached to the row's parent at local zero, so it follows that row as the
        // grid scrolls.
        if(_card == selectCard)
        {
            cardSelect.parent = _group.parent.transform;
            cardSelect.localPosition = Vector3.zero;
            cardSelect.gameObject.SetActive(true);
        }
        else if(cardSelect.parent == _group.parent.transform)
        {
            // This row used to hold the marker but now shows a different card, so the marker is
            // hidden until the selected card scrolls back in.
            cardSelect.gameObject.SetActive(false);
        }
    }
    private void ClickCardGroup(UICardGroup _group, CardInfo _card, int _index)
    {
        switch (selectType)
        {
            case SelectType.ToUse:
                string exitTeamName = RecyleRecastGroup.GetExistTeamName(_card.sId);
                if (!string.IsNullOrEmpty(exitTeamName))
                {
                    // Shows the team name as a notice and refuses the selection, leaving
                    // selectCard unchanged.
                    GameMessage.ShowSystemNotice(exitTeamName, MessageWindowType.Text);
                    return;
                }
                break;
        }
        selectCard = _card;
        confirm.isEnabled = true;

        // The marker is placed only if the index is inside the visible range [FirstItemIndex,
        // LastItemIndex). Otherwise it stays hidden, and CardEnterListView places it when the row
        // scrolls in.
        if(_index >= cardListView.wrapGrid.FirstItemIndex && _index < cardListView.wrapGrid.LastItemIndex)
        {
            cardSelect.gameObject.SetActive(true);
            cardSelect.parent = _group.parent.transform;
            cardSelect.localPosition = Vector3.zero;
        }
        else
        {
            cardSelect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Clears the previous selection and hides the marker before opening, so a reopened window
    /// starts with confirm disabled and no highlighted row.
    /// </summary>
    public void OpenSelectUse()
    {
        selectCard = null;
        selectType = SelectType.ToUse;
        cardSelect.gameObject.SetActive(false);
        confirm.isEnabled = false;
        tip.text = GameMessage.GetLang("$UPgradeInheritSelectHero_UseCard");
        DoOpen();
    }
    /// <summary>
    /// Same reset as OpenSelectUse, but in receive mode and with the receive tip text.
    /// </summary>
    public void OpenSelectReceive()
    {
        selectCard = null;
        selectType = SelectType.ToReceive;
        cardSelect.gameObject.SetActive(false);
        confirm.isEnabled = false;
        tip.text = GameMessage.GetLang("$UPgradeInheritSelectHero_Tip");
        DoOpen();
    }
}
