// Stand-in for the obfuscator's string table accessor `AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(int)`
// used by 001 (Alvorio.ImportMem): the table is not in this source, so every call throws.
using System;

namespace AvCEmy8B02CejIAYZ5q
{
    /// <summary>
    /// 混淆器字符串表（不在本源码中）：每次取值都抛出 NotSupportedException
    /// </summary>
    public static class qrldcK8Jofg6gJuXO8D
    {
        /// <summary>
        /// 取编号为 n 的字符串：字符串表不在本源码中，抛出 NotSupportedException
        /// </summary>
        public static string V8lIT4rUfw(int n)
        {
            throw new NotSupportedException("hidden string " + n + " (qrldcK8Jofg6gJuXO8D): the obfuscator's string table is not in this source");
        }
    }
}
