using System;
using UnityEngine;

/// <summary>
/// The city stage, where a fight returns to: it runs the action the caller left in OnStartCity
/// (once), or opens the main window.
/// </summary>
public class CityStage : MonoBehaviour
{
    public static Action OnStartCity;

    void Start()
    {
        Action onStart = OnStartCity;
        OnStartCity = null;
        if (onStart != null)
        {
            onStart();
        }
        else
        {
            DefaultOpen.OpenMainWindow();
        }
    }
}
