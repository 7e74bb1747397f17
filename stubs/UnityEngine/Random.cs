// Stand-in for UnityEngine.Random (engine math type): real math, written from the game's calls.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static readonly object gate = new object();
        private static int seedValue = Environment.TickCount;
        private static System.Random rng = new System.Random(seedValue);

        public static int seed
        {
            get
            {
                lock (gate)
                {
                    return seedValue;
                }
            }
            set
            {
                lock (gate)
                {
                    seedValue = value;
                    rng = new System.Random(value);
                }
            }
        }

        public static void InitState(int seed)
        {
            Random.seed = seed;
        }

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

        public static Vector3 onUnitSphere
        {
            get
            {
                lock (gate)
                {
                    while (true)
                    {
                        Vector3 p = new Vector3(NextSigned(), NextSigned(), NextSigned());
                        float sq = p.sqrMagnitude;
                        if (sq <= 1f && sq > 1e-6f)
                        {
                            return p / (float)Math.Sqrt(sq);
                        }
                    }
                }
            }
        }

        public static Quaternion rotation
        {
            get
            {
                lock (gate)
                {
                    double u1 = rng.NextDouble();
                    double u2 = rng.NextDouble() * 2.0 * Math.PI;
                    double u3 = rng.NextDouble() * 2.0 * Math.PI;
                    double a = Math.Sqrt(1.0 - u1);
                    double b = Math.Sqrt(u1);
                    return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)), (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
                }
            }
        }

        private static float NextSigned()
        {
            return (float)(rng.NextDouble() * 2.0 - 1.0);
        }
    }
}
