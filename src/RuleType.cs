/// <summary>
/// The feature whose rules RuleWindow shows (its text is the language text "Rule_" + the name).
/// </summary>
public enum RuleType
{
    LadderArena,
    BalanceArena,
    HonorArena,
    HALLOWS_UPGRADE,
    RedUpgrade,
    GuildWar,
    GuildWarFinal,
    Divination,
    RuleType_NewestDivide,
    PayHelpText,
    SevenLoginText,
}
