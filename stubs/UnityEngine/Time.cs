// Stand-in for the Unity engine: Time. Game time advances a fixed step per frame (Engine), scaled by timeScale;
// physics steps (FixedUpdate) come every 0.02 s of game time, Unity's default.
namespace UnityEngine
{
    public static class Time
    {
        public const float step = 1f / 60f;
        public static float timeScale = 1f;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : step * timeScale; } }
        public static float unscaledDeltaTime { get { return step; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
        internal static bool inFixedStep;
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time - Engine.levelLoadTime; } }
        public static int frameCount { get; internal set; }
    }
}
