// Stand-in for Unity's Random: seeded from the clock; InitState makes a run repeatable.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Random = new System.Random(System.Environment.TickCount);

        public static void InitState(int seed)
        {
            s_Random = new System.Random(seed);
        }

        // The maximum is excluded; equal bounds give min, and reversed bounds give a value in (max, min].
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive)
                return (int)s_Random.NextInt64(minInclusive, maxExclusive);
            if (minInclusive > maxExclusive)
                return (int)(minInclusive - s_Random.NextInt64(0, (long)minInclusive - maxExclusive));
            return minInclusive;
        }

        // Both bounds are included.
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = s_Random.Next(0, 0x1000001) / (float)0x1000000;
            return minInclusive + (maxInclusive - minInclusive) * t;
        }
    }
}
