// Stand-in for the obfuscator's string table accessor `ResourceLookup.ResourceStrings` used by 002
// (Alvorio.FuZhu.PingBiao): MxyffIRKp(int), GetString(int), GetFlag(int). The table is not in this
// source, so every call throws.
using System;

namespace ResourceLookup
{
    /// <summary>
    /// 混淆器字符串表（不在本源码中）：每次取值都抛出 NotSupportedException
    /// </summary>
    public static class ResourceStrings
    {
        /// <summary>
        /// 取编号为 n 的字符串：字符串表不在本源码中，抛出 NotSupportedException
        /// </summary>
        public static string MxyffIRKp(int n)
        {
            throw new NotSupportedException("hidden string " + n + " (ResourceStrings.MxyffIRKp): the obfuscator's string table is not in this source");
        }

        /// <summary>
        /// 取编号为 n 的字符串：字符串表不在本源码中，抛出 NotSupportedException
        /// </summary>
        public static string GetString(int n)
        {
            throw new NotSupportedException("hidden string " + n + " (ResourceStrings.GetString): the obfuscator's string table is not in this source");
        }

        /// <summary>
        /// 取编号为 n 的开关值：字符串表不在本源码中，抛出 NotSupportedException
        /// </summary>
        public static bool GetFlag(int n)
        {
            throw new NotSupportedException("hidden flag " + n + " (ResourceStrings.GetFlag): the obfuscator's string table is not in this source");
        }
    }
}
