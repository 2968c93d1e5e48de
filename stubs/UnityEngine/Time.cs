// Stand-in for UnityEngine.Time (Unity engine): simulated time stepped by EngineLoop, never the
// wall clock.

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup => unscaledTime;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        /// <summary>
        /// With no target rate set, this stub steps a fixed 1/30 of a second each frame, while
        /// Unity measures each real frame.
        /// </summary>
        internal static int FrameRate => Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;

        internal static void Advance()
        {
            unscaledDeltaTime = 1f / FrameRate;
            deltaTime = unscaledDeltaTime * timeScale;
            unscaledTime += unscaledDeltaTime;
            time += deltaTime;
            frameCount++;
        }


        internal static void ResetClock()
        {
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
