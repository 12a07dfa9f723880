/// <summary>
/// Major ids of the chat notices the fight window listens to: both are in the player group (2).
/// </summary>
public enum ServerPipeType
{
    Battle = 2,
    WorldChat = 2
}
