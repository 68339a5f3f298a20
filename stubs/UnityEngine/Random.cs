// Stand-in for the Unity engine's Random (UnityEngine): the game's random numbers, from a System.Random seeded with the start's tick count.
namespace UnityEngine
{
    public class Random
    {
        private static int currentSeed = System.Environment.TickCount;
        private static System.Random rng = new System.Random(currentSeed);

        // min inclusive, max inclusive.
        public static float Range(float min, float max)
        {
            float t = (float)(rng.Next() / (double)(int.MaxValue - 1));
            return min + (max - min) * t;
        }

        // min inclusive, max exclusive; min when the range is empty.
        public static int Range(int min, int max)
        {
            return max <= min ? min : rng.Next(min, max);
        }
    }
}
