/*
 * The extension method LastOrPenultimateIndexOf searches backward from the second-to-last
 * character, so a match in the final position is ignored. For "a/b/" with '/', the search starts
 * at index 2 and returns 1. Strings shorter than two characters return -1.
 */
using System;

namespace MelleTra.CallRecording
{
    public static class StringExtensions
    {
        public static int LastOrPenultimateIndexOf(this string str, Char ch)
        {
            const int penultimate = 2;

            if (str.Length > 1)
            {
                for (int i = str.Length - penultimate; i >= 0; i--)
                {
                    if (str[i] == ch)
                        return i;
                }
            }

            return -1;
        }
    }
}
