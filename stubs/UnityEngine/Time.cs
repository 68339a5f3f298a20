// Stand-in for the Unity engine's Time (UnityEngine): the game clock, advanced by EngineHost.Frame.
// Scaled time follows timeScale; the unscaled clock and realtimeSinceStartup are the simulated
// real time (the sum of the frames' deltas), so runs are repeatable. FixedUpdate runs in fixed steps
// of fixedDeltaTime catching up with the game time; inside a step, time and deltaTime are the step's.
namespace UnityEngine
{
    public class Time
    {
        private static float scaledTime;
        private static float scaledDelta;
        private static float realTime;
        private static float realDelta;
        private static float scale = 1f;
        private static int frames;
        private static float fixedTime;
        private static int fixedSteps;
        private static bool inFixedStep;
        private const float fixedStep = 0.02f;
        private const int maxFixedSteps = 16;

        public static float time { get { return inFixedStep ? fixedTime : scaledTime; } }
        public static float deltaTime { get { return inFixedStep ? fixedStep : scaledDelta; } }
        public static float fixedDeltaTime { get { return fixedStep; } }
        public static float unscaledTime { get { return realTime; } }
        public static float unscaledDeltaTime { get { return realDelta; } }
        public static float realtimeSinceStartup { get { return realTime; } }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        internal static int frameCount { get { return frames; } }

        internal static void Advance(float delta)
        {
            realDelta = delta;
            realTime += delta;
            scaledDelta = delta * scale;
            scaledTime += scaledDelta;
            frames++;
            fixedSteps = 0;
        }

        // Starts the next fixed step if the fixed clock is behind the game clock.
        internal static bool BeginFixedStep()
        {
            inFixedStep = false;
            if (fixedSteps >= maxFixedSteps || fixedTime + fixedStep > scaledTime + 1e-5f) return false;
            fixedTime += fixedStep;
            fixedSteps++;
            inFixedStep = true;
            return true;
        }

        internal static void Reset()
        {
            scaledTime = scaledDelta = realTime = realDelta = fixedTime = 0f;
            inFixedStep = false;
            scale = 1f;
            frames = 0;
        }
    }
}
