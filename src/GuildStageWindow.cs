using UnityEngine;

/// <summary>
/// The guild hall's screen (GuildStage): its buildings open the guild home page (the guild board,
/// where the camera moves in), the guild war, the guild war finals and the guild dungeon. Opening
/// it asks for the state of the war and of the finals, which those screens read.
/// </summary>
public class GuildStageWindow : ScreenWindow<GuildStageWindow>
{
    public GuildStageWindow() : base(ToggleWindow.GuildStage)
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Info").onClick, OpenGuildInfo);
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_War").onClick, DefaultOpen.OpenGuildWarWindow);
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_WarFinal").onClick, DefaultOpen.OpenGuildWarFinalWindow);
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Dungeon").onClick, DefaultOpen.OpenGuildDungeonWindow);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        PluginSingleton<GuildWarMgr>.Instance.Send_QueryWarInfo();
        PluginSingleton<GuildFinalMgr>.Instance.Send_QueryMatchInfo();
    }

    /// <summary>Opens the hall.</summary>
    public void OpenGuildStage()
    {
        OpenScreen();
    }

    /// <summary>The camera moves in to the guild board, and the guild home page opens.</summary>
    public void OpenGuildInfo()
    {
        GuildStage.guildControl.CameraTween(true);
        WindowManager.Instance.OpenAndRecordAllOpen<GuildInfoWindow>(BaseWindowWrapper<GuildInfoWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }
}
