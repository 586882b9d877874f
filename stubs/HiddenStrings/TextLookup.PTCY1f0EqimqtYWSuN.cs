// Stand-in for the obfuscator's string table accessor `TextLookup.PTCY1f0EqimqtYWSuN.CARUAsYghL(int)`
// used by 006 (CalroVo.AnBiao.Bizlogic, SqliteDatabaseAccess.LogDatabase): the table is not in this
// source, so every call throws.
using System;

namespace TextLookup
{
    /// <summary>
    /// 混淆器字符串表（不在本源码中）：每次取值都抛出 NotSupportedException
    /// </summary>
    public static class PTCY1f0EqimqtYWSuN
    {
        /// <summary>
        /// 取编号为 n 的字符串：字符串表不在本源码中，抛出 NotSupportedException
        /// </summary>
        public static string CARUAsYghL(int n)
        {
            throw new NotSupportedException("hidden string " + n + " (PTCY1f0EqimqtYWSuN): the obfuscator's string table is not in this source");
        }
    }
}
