// Stand-in for UnityEngine's Time (the engine can't be had): game time advances by a fixed
// step at the end of each frame (1 / Application.targetFrameRate, 30 frames a second when unset), so runs repeat.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        public static float deltaTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void BeginFrame() { frameCount++; }

        internal static void EndFrame() { time += deltaTime; }

        internal static void Reset()
        {
            time = 0;
            frameCount = 0;
            fixedDeltaTime = 0.02f;
        }
    }
}
