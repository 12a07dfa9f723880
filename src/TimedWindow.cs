using System.Collections;
using UnityEngine;

/// <summary>
/// A window that closes itself a while after it last opened (a banner, a passing tip); its close
/// callbacks then run as for any window.
/// </summary>
public abstract class TimedWindow<T> : BaseWindowWrapper<T> where T : TimedWindow<T>
{
    readonly float showSeconds;

    protected TimedWindow(float _showSeconds)
    {
        showSeconds = _showSeconds;
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        uiWindow.StopAllCoroutines();
        uiWindow.StartCoroutine(CloseLater());
    }

    IEnumerator CloseLater()
    {
        yield return new WaitForSeconds(showSeconds);
        DoClose();
    }
}
