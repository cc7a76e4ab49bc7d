// Stand-in for the Unity engine (UnityEngine.Random): a seeded random source for the scripts.
namespace UnityEngine
{
    public static class Random
    {
        // A host setting: with UNITY_RANDOM_SEED set, every run (and every Host.Reset) draws the same numbers.
        static System.Random s_source = NewSource();

        internal static void Reset() { s_source = NewSource(); }

        static System.Random NewSource()
        {
            int seed;
            return int.TryParse(System.Environment.GetEnvironmentVariable("UNITY_RANDOM_SEED"), out seed) ? new System.Random(seed) : new System.Random();
        }

        // 0..1, both ends included.
        public static float value { get { return (float)(s_source.Next(0, 0x1000001) / (double)0x1000000); } }

        public static float Range(float min, float max) { return min + (max - min) * value; }

        // min included, max excluded; min when the range is empty.
        public static int Range(int min, int max) { return max <= min ? min : s_source.Next(min, max); }
    }
}
