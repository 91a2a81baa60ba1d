// Stand-in for the Unity engine type Random, used because the engine cannot be had here.
// Deterministic: one generator seeded with 42 at start (reseeded by InitState), so runs repeat.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random(42);

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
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

        // min included, max excluded
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return generator.Next(min, max);
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 point = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (point.sqrMagnitude <= 1f)
                    {
                        return point;
                    }
                }
            }
        }
    }
}
