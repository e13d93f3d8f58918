/*
 * Shuffles a list in place by Fisher–Yates swaps, drawing indices from the calling thread's own
 * random generator.
 */
using System.Collections.Generic;

public static class MyExtensions
{
    public static void Shuffle<T>(this List<T> list)
    {
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = ThreadSafeRandom.ThisThreadsRandom.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }
} 
