/// <summary>The window bus: managers and windows tell the open windows what changed.</summary>
public class WinMsg : MessageBus<WinMsgType>
{
}
