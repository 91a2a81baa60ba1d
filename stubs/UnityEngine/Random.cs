// Stand-in for the Unity engine type Random, used because the engine cannot be had here.
// Deterministic: one generator seeded with 42 at start and at each Engine.reset, so runs repeat.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random(42);

        internal static void reset()
        {
            generator = new System.Random(42);
        }

        // 0 to 1, both ends included
        public static float value
        {
            get { return (float)(generator.Next(0, int.MaxValue) / (double)(int.MaxValue - 1)); }
        }

        // min to max, both ends included
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}
