/*
 * Adds an ordinal, culture-independent StartsWith check as a string extension.
 */
using System;

namespace Alvorio.ImportMem
{
    public static class StringEx
    {
        public static bool StartsWithEx(this string value, string pattern)
        {
            return value.StartsWith(pattern, StringComparison.Ordinal);
        }
    }
}
