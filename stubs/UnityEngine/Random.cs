// Stand-in for the Unity engine: Random (one seeded System.Random).
using System;

namespace UnityEngine
{
    public static class Random
    {
        /// <summary>
        /// Fixed seed 0 repeats the same numbers every run, unlike Unity's startup seeding;
        /// System.Random also gives other sequences than Unity's generator for equal seeds.
        /// </summary>
        static System.Random rng = new System.Random(0);

        public static void InitState(int seed) { rng = new System.Random(seed); }
        internal static void Reset() { InitState(0); }

        // Integer range: max exclusive; returns min when max <= min.
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        // Float range: both ends inclusive.
        public static float Range(float min, float max) => min + (max - min) * value;

        public static float value => rng.Next(0, 0x1000001) / (float)0x1000000;

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    var v = new Vector3(Signed(), Signed(), Signed());
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }



        // Uniform random rotation (Shoemake).
        public static Quaternion rotation
        {
            get
            {
                double u1 = rng.NextDouble(), u2 = rng.NextDouble() * 2 * Math.PI, u3 = rng.NextDouble() * 2 * Math.PI;
                double a = Math.Sqrt(1 - u1), b = Math.Sqrt(u1);
                return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)),
                    (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
            }
        }

        static float Signed() => (float)(rng.NextDouble() * 2.0 - 1.0);
    }
}
