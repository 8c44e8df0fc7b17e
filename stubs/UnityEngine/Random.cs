// Stands in for the Unity engine's random numbers, drawn from System.Random.Shared. The int Range
// excludes its maximum; the float Range and value include both ends.
namespace UnityEngine
{
    public static class Random
    {
        public static float value => (float)System.Random.Shared.NextDouble();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return System.Random.Shared.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + value * (maxInclusive - minInclusive);
        }
    }
}
