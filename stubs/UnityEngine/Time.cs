// Stand-in for the Unity engine (UnityEngine.Time): simulated time; each frame is one fixed step (Host.FrameTime) scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        private static float s_deltaTime;
        private static float s_fixedAccumulator;
        internal static bool s_inFixedStep;

        // Inside FixedUpdate and the physics step this is the fixed step, as in Unity.
        public static float deltaTime { get { return s_inFixedStep ? fixedDeltaTime : s_deltaTime; } }
        public static float fixedDeltaTime { get; set; } = 1f / 60f;
        public static float timeScale { get; set; } = 1f;
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        internal static void BeginFrame()
        {
            frameCount++;
            s_deltaTime = Host.FrameTime * timeScale;
            time += s_deltaTime;
            s_fixedAccumulator += s_deltaTime;
        }

        // True while scaled time still owes a fixed step this frame (once a frame at timeScale 1, never at 0).
        internal static bool TakeFixedStep()
        {
            if (s_fixedAccumulator < fixedDeltaTime - 1e-6f) return false;
            s_fixedAccumulator -= fixedDeltaTime;
            s_inFixedStep = true;
            return true;
        }

        internal static void Reset()
        {
            s_deltaTime = 0f;
            s_fixedAccumulator = 0f;
            s_inFixedStep = false;
            fixedDeltaTime = 1f / 60f;
            timeScale = 1f;
            time = 0f;
            frameCount = 0;
        }
    }
}
