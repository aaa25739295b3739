// Stand-in for the Unity engine: random numbers.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random s_Random = new System.Random();

        public static float value { get { return (float)s_Random.NextDouble(); } }

        // Max excluded.
        public static int Range(int min, int max)
        {
            return s_Random.Next(min, max);
        }

        /// <summary>
        /// Unlike Unity's float Range, this never returns max itself.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}
