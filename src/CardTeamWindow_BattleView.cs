/*
 * Fills the formation view from teamData. Every portrait is hidden and every reserve label blanked
 * first; then, only while the team-view toggle is on, each battle card's icon goes into the next
 * free sprite of its stand type's row in battleAvatarMap, and reserve names go into
 * reserveAvatarList by place index.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class CardTeamWindow : BaseWindowWrapper<CardTeamWindow>
{
    /// <summary>
    /// The formation view (阵型视图), shown while the team-view toggle is on: each battle card's
    /// portrait in the row of its stand type, and each reserve card's name beside its slot.
    /// </summary>
    public void RefreshBattleView()
    {
        // Clearing before the toggle check leaves the view empty, not stale, when the toggle is
        // off.
        ClearBattleView();
        if (tgeTeamView == null || !tgeTeamView.value)
            return;
        // Counts the sprites used per stand type. Two cards of one type fill row[0], then row[1].
        Dictionary<StandType, int> used = new Dictionary<StandType, int>();
        foreach (CardInfo card in teamData.recordBattle)
        {
            UISprite[] row;
            if (card == null || !battleAvatarMap.TryGetValue(card.cardData.StandType, out row))
                continue;
            int next;
            used.TryGetValue(card.cardData.StandType, out next);
            // A card with no sprite left in its row is not shown.
            if (next >= row.Length)
                continue;
            RefIcon.SetSprite(row[next], RefModel.GetModel(card.cardData.ModelID).GetIconID());
            row[next].gameObject.SetActive(true);
            used[card.cardData.StandType] = next + 1;
        }
        // Stops at the shorter of labels and places. A null label or an empty place keeps the
        // blank text.
        for (int i = 0; i < reserveAvatarList.Length && i < teamData.recordReserve.Count; i++)
        {
            if (reserveAvatarList[i] != null && teamData.recordReserve[i] != null)
                reserveAvatarList[i].text = teamData.recordReserve[i].cardData.GetName();
        }
    }

    void ClearBattleView()
    {
        foreach (UISprite[] row in battleAvatarMap.Values)
        {
            foreach (UISprite avatar in row)
                avatar.gameObject.SetActive(false);
        }
        foreach (UILabelEx label in reserveAvatarList)
        {
            if (label != null)
                label.text = string.Empty;
        }
    }
}
