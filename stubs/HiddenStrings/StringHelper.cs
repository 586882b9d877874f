// Stand-in for the obfuscator's string table accessor `StringHelper.qZdWvqGMnV(int)` used by 007 (CalroVo.Bizlogic:
// CjzUtil, FileEncodingHelper): the table is not in this source, so every call throws.
using System;

namespace CalroVo.Bizlogic
{
    /// <summary>
    /// 混淆器字符串表（不在本源码中）：每次取值都抛出 NotSupportedException
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// 取编号为 n 的字符串：字符串表不在本源码中，抛出 NotSupportedException
        /// </summary>
        public static string qZdWvqGMnV(int n)
        {
            throw new NotSupportedException("hidden string " + n + " (StringHelper): the obfuscator's string table is not in this source");
        }
    }
}
