using System.Collections;
using UnityEngine;

/// <summary>
/// The fight stage: it starts the actor views and the battle touch input, starts the dungeon DungeonCreatMgr left in
/// DungeonMgr.nextDungeon (DungeonMgr.Init, which builds both sides), then runs it every frame
/// (DungeonMgr.Process) until the stage ends with the scene.
/// </summary>
public class DungeonStage : MonoBehaviour
{
    // The camera's radial blur, used by the skill close-ups.
    public static CameraRadialBlur RaidalBlur = new CameraRadialBlur();

    private bool running;

    void Start()
    {
        Singleton<ActorMgr>.Instance.Init();
        gameObject.AddComponent<PlayerInputListener>();
        StartCoroutine(StartDungeon());
    }

    private IEnumerator StartDungeon()
    {
        if (Singleton<DungeonMgr>.Instance.nextDungeon == null)
        {
            Debug.LogError("No dungeon to start");
            yield break;
        }
        yield return StartCoroutine(Singleton<DungeonMgr>.Instance.Init());
        Singleton<StageMgr>.Instance.SetProgress(100);
        running = true;
    }

    void Update()
    {
        if (running)
        {
            Singleton<DungeonMgr>.Instance.Process();
        }
    }

    void OnDestroy()
    {
        running = false;
        Singleton<DungeonMgr>.Instance.Clear();
        Singleton<ActorMgr>.Instance.Clear();
        Singleton<ObjectControlMgr>.Instance.Clear();
        Singleton<ObjectViewMgr>.Instance.Clear();
    }
}
