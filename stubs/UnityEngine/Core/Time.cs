// Stand-in for Unity's UnityEngine.Time: frames of a fixed length stepped by the host, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        public static float time { get; private set; }

        public static float realtimeSinceStartup { get; private set; }

        internal static int frameCount { get; private set; }

        public static float timeScale { get; set; } = 1f;

        internal static void BeginFrame()
        {
            frameCount++;
            unscaledDeltaTime = Host.FrameSeconds;
            // Realtime advances by the host's fixed frame length each frame, not by the wall clock
            // as in Unity.
            realtimeSinceStartup += unscaledDeltaTime;
            deltaTime = unscaledDeltaTime * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
