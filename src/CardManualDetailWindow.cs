using UnityEngine;

/// <summary>
/// A card of the card manual: its name and description.
/// </summary>
public class CardManualDetailWindow : PopupWindow<CardManualDetailWindow>
{
    UILabelEx cardName;
    UILabelEx description;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        cardName = uiPrefab.GetChildControl<UILabelEx>("Lbl_Name");
        description = uiPrefab.GetChildControl<UILabelEx>("Lbl_Desc");
    }

    /// <summary>
    /// Shows the entry; _list holds the manual entries it is shown among (none from a reward).
    /// </summary>
    public void OpenWindow(CardManualData _data, CardManualData[] _list)
    {
        cardName.text = _data.cardData != null ? _data.cardData.GetName() : string.Empty;
        description.text = _data.cardData != null ? _data.cardData.GetDescription() : string.Empty;
        DoOpen();
    }
}
