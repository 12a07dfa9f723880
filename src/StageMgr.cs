using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Moves the game between stages. LoadStage loads the stage's scene (the engine ends the objects
/// not kept with DontDestroyOnLoad at the end of the frame), then puts the stage's own object in
/// the new scene, whose Start runs the stage: the login window, character creation, the city, the
/// guild hall, or a fight (DungeonStage, behind the loading screen until its progress reaches 100).
/// </summary>
public class StageMgr : Singleton<StageMgr>
{
    private GameStage gameScene = GameStage.Launch;
    private GameStage loadingStage;
    private bool loading;
    // The loading progress of the stage being loaded, 0 to 100.
    public int progress;

    public StageMgr()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    /// <summary>
    /// The stage the game is in.
    /// </summary>
    public GameStage GameScene
    {
        get { return gameScene; }
    }

    /// <summary>
    /// Loads a stage; sceneName is its scene (the stage's name when empty). async is kept for the
    /// callers: every load here takes the rest of the frame.
    /// </summary>
    public void LoadStage(GameStage stage, string sceneName = "", bool async = false)
    {
        loadingStage = stage;
        loading = true;
        progress = 0;
        if (stage == GameStage.Dungeon)
        {
            BaseWindowWrapper<LoadingWindow>.Open();
        }
        SceneManager.LoadScene(string.IsNullOrEmpty(sceneName) ? stage.ToString() : sceneName);
    }

    /// <summary>
    /// At 100 the stage is ready and the loading screen closes (the fight screens open with it).
    /// </summary>
    public void SetProgress(int value)
    {
        progress = Mathf.Clamp(value, 0, 100);
        if (progress == 100 && BaseWindowWrapper<LoadingWindow>.instance.hasOpen)
        {
            BaseWindowWrapper<LoadingWindow>.instance.DoClose();
        }
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (!loading)
        {
            return;
        }
        loading = false;
        gameScene = loadingStage;
        GameObject stageObj = new GameObject(loadingStage + "Stage");
        switch (loadingStage)
        {
            case GameStage.LoginScreen:
                stageObj.AddComponent<LoginStage>();
                break;
            case GameStage.City:
                stageObj.AddComponent<CityStage>();
                break;
            case GameStage.Guild:
                stageObj.AddComponent<GuildStage>();
                break;
            case GameStage.Dungeon:
                stageObj.AddComponent<DungeonStage>();
                break;
            case GameStage.CreateTeamStageID:
                stageObj.AddComponent<CreateTeamStage>();
                break;
        }
    }
}
