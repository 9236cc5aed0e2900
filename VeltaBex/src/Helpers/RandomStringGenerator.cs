/*
 * Builds strings of random lowercase letters from one shared Random, locked because Random is not
 * thread-safe; a zero or negative length gives an empty string.
 */
using System;
using System.Text;

namespace VeltaBex.Helpers
{
    public static class RandomStringGenerator
    {
        private static Random rand = new Random();

        public static string Generate(int length)
        {
            lock (rand)
            {
                StringBuilder result = new StringBuilder();

                for (int i = 0; i < length; ++i)
                {
                    result.Append((char)rand.Next('a', 'z' + 1));
                }

                return result.ToString();
            }
        }
    }
}
