// Stand-in for the obfuscator's string table accessors `ResourceStrings.GetString(int)` and
// `ResourceStrings.KsvnwQpG4(int)` used by 010 (CalroVo.ZTBIntelligentEvaluation: BiaoJiaCalc,
// ZTBFileImport): the table is not in this source, so every call throws.
using System;

namespace CalroVo.ZTBIntelligentEvaluation.Evaluation
{
    /// <summary>
    /// 混淆器字符串表（不在本源码中）：每次取值都抛出 NotSupportedException
    /// </summary>
    public static class ResourceStrings
    {
        /// <summary>
        /// 取编号为 n 的字符串：字符串表不在本源码中，抛出 NotSupportedException
        /// </summary>
        public static string GetString(int n)
        {
            throw new NotSupportedException("hidden string " + n + " (ResourceStrings.GetString): the obfuscator's string table is not in this source");
        }

        /// <summary>
        /// 取编号为 n 的字符串：字符串表不在本源码中，抛出 NotSupportedException
        /// </summary>
        public static string KsvnwQpG4(int n)
        {
            throw new NotSupportedException("hidden string " + n + " (ResourceStrings.KsvnwQpG4): the obfuscator's string table is not in this source");
        }
    }
}
