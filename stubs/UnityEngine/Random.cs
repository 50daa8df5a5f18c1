// Stand-in of Unity's Random: a seeded generator, so runs repeat (Player.Reset reseeds it).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random(1);
        internal static void Reseed() { rng = new System.Random(1); }

        public static float value { get { return (float)rng.NextDouble(); } }
        /// <summary>Int range: max exclusive (min when max &lt;= min).</summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>Float range: both ends inclusive.</summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }
}
