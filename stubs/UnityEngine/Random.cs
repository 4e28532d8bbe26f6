// Stand-in for the Unity engine, which cannot be had here: the seedable random source.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random source = new System.Random();

        public static void InitState(int seed)
        {
            source = new System.Random(seed);
        }

        public static float value
        {
            get { return (float)source.NextDouble(); }
        }

        /// <summary>
        /// min inclusive, max exclusive, as in Unity's int overload.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max > min ? source.Next(min, max) : min;
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}
