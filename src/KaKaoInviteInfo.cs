/// <summary>
/// The KaKao invite state of the session: the player's own KaKao account (its id is shown and
/// shared as the invite code). It is made anew on every city entry.
/// </summary>
public class KaKaoInviteInfo
{
    public KaKaoFriend kakaoinfo = new KaKaoFriend();
}
