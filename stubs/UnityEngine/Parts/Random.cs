// Stand-in for Unity's UnityEngine.Random: a seeded random source (fixed seed after Host.Reset; Random.seed sets another).
namespace UnityEngine
{
    public static class Random
    {
        private const int Seed = 12345;
        private static System.Random _rng = new System.Random(Seed);

        /// <summary>Host hook: start the sequence again from the fixed seed.</summary>
        internal static void ResetSeed()
        {
            _rng = new System.Random(Seed);
        }

        /// <summary>Unity 4's seed: setting it starts the sequence again from that seed.</summary>
        public static int seed
        {
            set { _rng = new System.Random(value); }
        }

        /// <summary>An int in [min, max); min when max &lt;= min.</summary>
        public static int Range(int min, int max) => max <= min ? min : _rng.Next(min, max);
    }
}
