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
    /// Goes to the guild hall.
    /// </summary>
    public static void EnterGuildStage()
    {
        Singleton<StageMgr>.Instance.LoadStage(GameStage.Guild, "TileSet098_Prefab00", false);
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
