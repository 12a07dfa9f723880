/// <summary>
/// A KaKao account as the KaKao SDK reports it: the player's own one, or a friend to invite.
/// </summary>
public class KaKaoFriend
{
    public string UserID = string.Empty;
}
