/// <summary>The request bus: the player's input and the fight windows ask the fight model.</summary>
public class Req : MessageBus<ReqType>
{
}
