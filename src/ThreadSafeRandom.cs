/*
 * Gives each thread its own lazily created Random, seeded from the tick count and thread id so
 * threads started in the same tick still get different seeds.
 */
using System;
using System.Threading;


public static class ThreadSafeRandom
{
    [ThreadStatic]
    private static System.Random Local;

    public static System.Random ThisThreadsRandom
    {
        get
        {
            return Local ?? (Local = new System.Random(unchecked(Environment.TickCount*31 + Thread.CurrentThread.ManagedThreadId)));
        }
    }
}
