/// <summary>
/// A defender's card in a guild-war stronghold with the health it has left: curHp -1 is a card
/// not yet fought (full health), 0 a dead card.
/// </summary>
public class GuildWarCardInfo : CardInfo
{
    public int curHp = -1;
    public int maxHp;
}
