// Stands in for UnityEngine.Time on the simulated clock: each Engine.Step is 1/60 s of unscaled time,
// scaled by timeScale for game time; inside fixed steps deltaTime is fixedDeltaTime.
namespace UnityEngine
{
    public static class Time
    {
        internal static double scaled, unscaled;
        internal static bool inFixedStep;
        static float delta;

        public static float deltaTime => inFixedStep ? fixedDeltaTime : delta;
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float time => (float)scaled;
        public static float unscaledTime => (float)unscaled;
        public static float realtimeSinceStartup => (float)unscaled;
        public static int frameCount { get; private set; }

        internal static void Advance(double dt)
        {
            unscaledDeltaTime = (float)dt;
            delta = (float)(dt * timeScale);
            unscaled += dt;
            scaled += dt * timeScale;
            frameCount++;
        }

        internal static void Reset()
        {
            scaled = unscaled = 0; delta = unscaledDeltaTime = 0; frameCount = 0;
            timeScale = 1f; fixedDeltaTime = 0.02f; inFixedStep = false;
        }
    }
}
