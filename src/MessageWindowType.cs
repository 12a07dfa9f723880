/// <summary>
/// How a system notice shows: a tip that fades by itself, a popup to confirm, a line scrolling
/// across the top, or the guide NPC saying it.
/// </summary>
public enum MessageWindowType
{
    Text,
    WARNING_POPUP,
    Smeag,
    NPC_Guide,
}
