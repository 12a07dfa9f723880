/// <summary>
/// A team member standing on a screen (the main city's five, another player's team): the card's
/// model at the given depth; null takes it away.
/// </summary>
public class ViewAvatarGroup : ViewGroup
{
    public void SetCardGroupValue(CardInfo _card, int _depth = 0)
    {
        ShowModel(_card, _depth, false);
    }
}
