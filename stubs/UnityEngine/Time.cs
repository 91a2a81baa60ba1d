// Stand-in for the Unity engine's Time (the engine cannot be had here): the loop's own clock, never
// the wall clock, so a run repeats.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; } = 0.02f;
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; internal set; }
    }
}
