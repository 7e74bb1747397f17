// Stand-in for UnityEngine.Random (engine math type): real math, written from the game's calls.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static readonly object gate = new object();
        private static System.Random rng = new System.Random(Environment.TickCount);

        private static float NextInclusive()
        {
            lock (gate)
            {
                return (float)(rng.Next() / (double)(int.MaxValue - 1));
            }
        }

        public static float value { get { return NextInclusive(); } }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * NextInclusive();
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive)
            {
                return minInclusive;
            }
            lock (gate)
            {
                if (minInclusive < maxExclusive)
                {
                    return rng.Next(minInclusive, maxExclusive);
                }
                long span = (long)minInclusive - maxExclusive;
                long step = (long)(rng.NextDouble() * span);
                return (int)(minInclusive - step);
            }
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                lock (gate)
                {
                    while (true)
                    {
                        Vector3 p = new Vector3(NextSigned(), NextSigned(), NextSigned());
                        if (p.sqrMagnitude <= 1f)
                        {
                            return p;
                        }
                    }
                }
            }
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                lock (gate)
                {
                    while (true)
                    {
                        Vector2 p = new Vector2(NextSigned(), NextSigned());
                        if (p.sqrMagnitude <= 1f)
                        {
                            return p;
                        }
                    }
                }
            }
        }

        private static float NextSigned()
        {
            return (float)(rng.NextDouble() * 2.0 - 1.0);
        }
    }
}
