/// <summary>The fight and stage bus: the fight model tells its views, and requests reach the stage.</summary>
public class Send : MessageBus<SendType>
{
}
