/// <summary>
/// Major ids by category: Role is the card group (3, S_DrawRandomCards 3/34), Activity the activities (12).
/// </summary>
public enum MessageCateory
{
    Role = 3,
    Activity = 12
}
