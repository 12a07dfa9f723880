// Stand-in for the Unity engine: the player loop. A host steps it one frame at a time with a fixed
// time step; each frame runs Start, Update, coroutines, invokes and LateUpdate of the live
// behaviours, then the destroys that are due and a pending scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Each frame calls Start, Update and LateUpdate but never FixedUpdate, which Unity calls on
    /// its own fixed-time steps.
    /// </summary>
    public static class PlayerLoop
    {
        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
            public float repeat;
        }

        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static string pendingScene;

        /// <summary>Seconds of game time one frame takes.</summary>
        public static float timeStep = 1f / 30f;

        public static bool quitRequested { get; internal set; }

        internal static void Register(MonoBehaviour mb) { behaviours.Add(mb); }

        internal static void Unregister(MonoBehaviour mb)
        {
            behaviours.Remove(mb);
            StopCoroutines(mb);
            CancelInvoke(mb, null);
        }

        static bool Live(MonoBehaviour mb)
        {
            return mb && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            Time.Advance(timeStep);
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Live(mb) && !mb.started)
                {
                    mb.started = true;
                    mb.CallMagic("Start");
                }
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Live(mb) && mb.started)
                    mb.CallMagic("Update");
            RunInvokes();
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || !co.owner || !co.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(co);
                    continue;
                }
                if (co.Ready)
                    Resume(co);
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Live(mb) && mb.started)
                    mb.CallMagic("LateUpdate");
            RunDestroys();
            if (pendingScene != null)
                FinishSceneLoad();
            Input.EndFrame();
        }

        /// <summary>Runs frames until the given seconds of game time have passed.</summary>
        public static void Run(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end - timeStep / 2 && !quitRequested)
                Step();
        }

        static void Resume(Coroutine co)
        {
            try
            {
                co.Advance();
            }
            catch (Exception e)
            {
                co.done = true;
                Debug.LogException(e);
            }
            if (co.done)
                coroutines.Remove(co);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Resume(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == owner)
                {
                    co.done = true;
                    coroutines.Remove(co);
                }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + delay, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(e => e.owner == owner && (method == null || e.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e) || Time.time < e.at)
                    continue;
                if (!e.owner)
                {
                    invokes.Remove(e);
                    continue;
                }
                if (e.repeat > 0f)
                    e.at += e.repeat;
                else
                    invokes.Remove(e);
                if (e.owner.gameObject.activeInHierarchy)
                    e.owner.CallMagic(e.method);
            }
        }

        internal static void ScheduleDestroy(Object obj, float at)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, at));
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
                if (Time.time >= d.Value)
                {
                    destroys.Remove(d);
                    if (d.Key)
                        d.Key.DestroyNow();
                }
        }

        internal static void LoadScene(string sceneName)
        {
            pendingScene = sceneName;
        }

        /// <summary>
        /// A load here only destroys the roots not kept by DontDestroyOnLoad and raises
        /// sceneLoaded. It creates none of the named scene's objects, whereas Unity builds the
        /// scene's contents before sceneLoaded fires.
        /// </summary>
        static void FinishSceneLoad()
        {
            string sceneName = pendingScene;
            pendingScene = null;
            foreach (GameObject root in GameObject.Roots.ToArray())
                if (!root.keepOnLoad)
                    root.DestroyNow();
            SceneManager.Loaded(sceneName);
        }

        static void SendToAll(string message, object arg)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Live(mb))
                    mb.CallMagic(message, arg);
        }

        internal static void Quit()
        {
            if (quitRequested)
                return;
            quitRequested = true;
            SendToAll("OnApplicationQuit", null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Ends the objects not kept with DontDestroyOnLoad at the end of this frame.</summary>
        public static void LoadScene(string sceneName)
        {
            PlayerLoop.LoadScene(sceneName);
        }

        internal static void Loaded(string sceneName)
        {
            active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }

    public enum LoadSceneMode { Single, Additive }
}
