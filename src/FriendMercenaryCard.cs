/// <summary>
/// A friend's (or a recommended player's) leader card that can be hired into the team for one
/// fight: the card, its owner and the hire terms (price, the owner's share in percent, the cool
/// down after hiring).
/// </summary>
public class FriendMercenaryCard : CardInfo
{
    public long cid;
    public string friendName = string.Empty;
    public int price;
    public int givePer;
    public int cd;

    public FriendMercenaryCard(core.MercenaryCardInfo.data _data)
    {
        SetData(_data.card);
        cid = _data.cid;
        friendName = _data.friendName;
        price = _data.price;
        givePer = _data.givePer;
        cd = _data.cd;
    }
}
