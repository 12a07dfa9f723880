using System.Collections.Generic;

/// <summary>
/// The pictures announced on the main screen, shown while the main screen is open (the switch on).
/// </summary>
public class WallpaperInfoWindow : PopupWindow<WallpaperInfoWindow>
{
    bool switchOn;
    readonly List<string> toShowList = new List<string>();

    public void OnSetSwitch(bool _on)
    {
        switchOn = _on;
    }

    /// <summary>How many pictures wait to be shown; none while the switch is off.</summary>
    public int OnGetToShowCount()
    {
        return switchOn ? toShowList.Count : 0;
    }

    public void OnClearList()
    {
        toShowList.Clear();
    }
}
