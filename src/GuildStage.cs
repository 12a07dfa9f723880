using System;
using UnityEngine;

/// <summary>
/// The guild hall stage: it runs the action the caller left in OnStartGuild (once). guildControl is
/// the hall's camera.
/// </summary>
public class GuildStage : MonoBehaviour
{
    public static Action OnStartGuild;
    public static GuildCameraControl guildControl = new GuildCameraControl();

    /// <summary>
    /// Run once the guild hall has loaded: opens the hall's screen.
    /// </summary>
    public static void EnterGuildStage()
    {
        BaseWindowWrapper<GuildStageWindow>.instance.OpenGuildStage();
    }

    void Start()
    {
        Action onStart = OnStartGuild;
        OnStartGuild = null;
        if (onStart != null)
        {
            onStart();
        }
    }
}
