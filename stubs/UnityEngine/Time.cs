// Stand-in for UnityEngine.Time (Unity engine): the frame loop's clock. Each Engine.Step advances it by one fixed step;
// timeScale scales deltaTime and time (0 pauses them); unscaledDeltaTime always advances.
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD;

        public static float deltaTime { get; private set; } = Engine.FixedDelta;
        public static float unscaledDeltaTime { get; private set; } = Engine.FixedDelta;
        public static float time => (float)timeD;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = Engine.FixedDelta;
            deltaTime = Engine.FixedDelta * timeScale;
            timeD += deltaTime;
        }

        internal static void Reset()
        {
            timeD = 0;
            deltaTime = unscaledDeltaTime = Engine.FixedDelta;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
