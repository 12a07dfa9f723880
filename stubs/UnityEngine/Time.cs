// Stand-in for the Unity engine: game time, advanced by the player loop's fixed step.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }

        public static float deltaTime { get; private set; }

        public static float realtimeSinceStartup { get; private set; }

        public static float timeScale = 1f;

        internal static void Advance(float step)
        {
            deltaTime = step * timeScale;
            time += deltaTime;
            realtimeSinceStartup += step;
        }
    }
}
