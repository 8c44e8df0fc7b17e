/// <summary>
/// Shuffles the array in place by Fisher–Yates, swapping each slot with a random slot at or before
/// it.
/// </summary>
public static class ArrayExtensions
{
    public static void Shuffle<T>(this T[] array)
    {
        for (int i = array.Length - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            (array[i], array[j]) = (array[j], array[i]);
        }
    }
}
