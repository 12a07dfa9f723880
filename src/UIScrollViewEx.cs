/// <summary>The game's UIScrollView.</summary>
public class UIScrollViewEx : UIScrollView
{
}
