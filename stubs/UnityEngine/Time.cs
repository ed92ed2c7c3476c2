// Headless stand-in for the game engine's Time class; the frame driver advances it.
namespace UnityEngine
{
    public static class Time
    {
        static float _timeScale = 1f, _levelLoadTime;

        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float smoothDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get => _timeScale; set => _timeScale = value < 0f ? 0f : value; }

        // One frame of `step` unscaled seconds: scaled time, unscaled time and the frame count move on.
        internal static void Advance(float step)
        {
            unscaledDeltaTime = step;
            unscaledTime += step;
            realtimeSinceStartup += step;
            deltaTime = step * _timeScale;
            time += deltaTime;
            fixedTime = time;
            smoothDeltaTime = smoothDeltaTime == 0f ? deltaTime : smoothDeltaTime * 0.8f + deltaTime * 0.2f;
            frameCount++;
        }

        internal static void LevelLoaded() { _levelLoadTime = time; }
    }
}
