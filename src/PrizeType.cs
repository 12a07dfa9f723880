/// <summary>
/// The kinds of thing a reward or a cost can be (RewardStruct.ItemType, RefUniformItem.ItemType,
/// a reply's prizeType): a currency, or a kind whose things are told apart by an id.
/// </summary>
public enum PrizeType
{
    /// <summary>
    /// Gold, the player's money.
    /// </summary>
    Gold = 1,
    /// <summary>
    /// Crystal, the paid currency.
    /// </summary>
    Crystal = 2,
    Item = 3,
    Card = 4,
    /// <summary>
    /// Soul crystals (what melting gives).
    /// </summary>
    Soul = 5,
    /// <summary>
    /// Energy (action points).
    /// </summary>
    ACTION = 6,
    SkillPoint = 7,
    PRIZE_RUNE = 8,
    /// <summary>
    /// A piece of equipment.
    /// </summary>
    PRIZE_EQUIPROOM = 9,
    Guardian = 10,
    GuardianChip = 11,
    /// <summary>
    /// Guardian inheritance rope.
    /// </summary>
    PRIZE_LEGACY_ROPE = 12,
    /// <summary>
    /// Honor (glory) arena likes.
    /// </summary>
    _PT_GLORY_ARENA_LIKE = 13,
    /// <summary>
    /// Magic powder (a tower-defence mine's yield).
    /// </summary>
    MAGICITEM = 14,
    /// <summary>
    /// A precious box: an item that holds a reward list.
    /// </summary>
    FS_precious_box = 15,
    /// <summary>
    /// A card chip.
    /// </summary>
    ePrizeType_Chip = 16,
}
