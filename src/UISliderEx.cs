/// <summary>The game's UISlider.</summary>
public class UISliderEx : UISlider
{
}
