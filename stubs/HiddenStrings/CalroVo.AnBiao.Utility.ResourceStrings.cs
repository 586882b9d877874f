// Stand-in for the obfuscator's string table accessor `ResourceStrings.Lookup.nc(int)` used by 006
// (CalroVo.AnBiao.Bizlogic, CalroVo.AnBiao.Data.ProviderFactoryLoader): the table is not in this
// source, so every call throws.
using System;

namespace CalroVo.AnBiao.Utility
{
    /// <summary>
    /// 混淆器字符串表（不在本源码中）
    /// </summary>
    public static class ResourceStrings
    {
        /// <summary>
        /// 取值入口：每次取值都抛出 NotSupportedException
        /// </summary>
        public static class Lookup
        {
            /// <summary>
            /// 取编号为 n 的字符串：字符串表不在本源码中，抛出 NotSupportedException
            /// </summary>
            public static string nc(int n)
            {
                throw new NotSupportedException("hidden string " + n + " (ResourceStrings.Lookup): the obfuscator's string table is not in this source");
            }
        }
    }
}
