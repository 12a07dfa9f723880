namespace c2g
{
    /// <summary>
    /// Minor ids of the balance arena replies (major CommandId.BALANCE = PACKAGE_ID.MSG_ID_BALANCE = 33); each is the minor
    /// of its C21xx request. The eSC_*_Num names are the same replies as the balance record and revenge windows name them.
    /// No caller names S_BALANCE_GET_MATERIAL's number, 32 is free.
    /// </summary>
    public enum BalanceSubCmd
    {
        S_BALANCE_OPPONENT_INFO = 1,
        S_BALANCE_TEAM_INFO = 3,
        S_BALANCE_OWN_INFO = 4,
        S_BALANCE_SET_TEAM = 5,
        S_BALANCE_FIGHT_REVIEW = 9,
        eSC_Balance_GetFightReviewList_Num = 9,
        S_BALANCE_REFRESH_OPPONENT = 10,
        eSC_Balance_ReadFightReview_Num = 13,
        S_BALANCE_REFRESH_BUY_TIMES = 14,
        S_BALANCE_BUY_FIGHT_TIMES = 16,
        eSC_Balance_BuyRevengeTimes_Num = 17,
        eSC_Balance_UpdateRevenge_Num = 19,
        S_BALANCE_DRAW_CARD_INFO = 23,
        S_BALANCE_GET_MATERIAL = 32
    }
}
