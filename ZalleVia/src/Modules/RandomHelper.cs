/*
 * Hands out random numbers from one generator per thread, each seeded from a shared source, and
 * builds short tracking codes from them.
 */
using System;

namespace ZalleVia.Modules
{
    public static class RandomHelper
    {
        /// <summary>
        /// Per-thread instance, left uninitialized because a field initializer would run only on
        /// the first thread; Instance creates it lazily.
        /// </summary>
        [System.ThreadStatic]
        private static System.Random generator;
        private static readonly Random seedSource = new Random();

        private static System.Random Instance
        {
            get
            {
                if (generator == null)
                {
                    int seed;
                    // The shared seed source is locked because Random is not safe for concurrent
                    // use.
                    lock (seedSource)
                    {
                        seed = seedSource.Next();
                    }
                    generator = new System.Random(seed);
                }
                return generator;
            }
        }

        public static int Next()
        {
            return Instance.Next();
        }

        public static double NextDouble()
        {
            return Instance.NextDouble();
        }

        public static void NextBytes(byte[] buffer)
        {
            Instance.NextBytes(buffer);
        }

        public static int Next(int min, int max)
        {
            return Instance.Next(min, max);
        }

        /// <summary>
        /// Two uppercase letters followed by six digits, such as KD403817.
        /// </summary>
        public static string GenerateTrackingCode()
        {
            char[] charArray = new char[8];
            for (int i = 0; i < 2; i++)
            {
                charArray[i] = (char)Next(65, 90);
            }
            for (int i = 2; i < 8; i++)
            {
                charArray[i] = (char)Next(48, 57);
            }
            return new string(charArray);
        }
    }
}
