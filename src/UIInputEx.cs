/// <summary>The game's UIInput.</summary>
public class UIInputEx : UIInput
{
}
