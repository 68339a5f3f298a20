// Stand-in for the Unity engine's Random (UnityEngine): the game's random numbers, from a seedable System.Random.
namespace UnityEngine
{
    public class Random
    {
        private static int currentSeed = System.Environment.TickCount;
        private static System.Random rng = new System.Random(currentSeed);

        // Setting the seed restarts the sequence, so runs can be repeated.
        public static int seed
        {
            get { return currentSeed; }
            set
            {
                currentSeed = value;
                rng = new System.Random(value);
            }
        }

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
