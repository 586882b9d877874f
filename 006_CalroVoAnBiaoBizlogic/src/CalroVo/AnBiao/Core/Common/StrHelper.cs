/*
 * Splits strings on a whole separator string into trimmed, non-empty pieces, for either one string
 * or an array of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalroVo.AnBiao.Core.Common
{
    /// <summary>
    /// 字符串拆分
    /// </summary>
    public static class StrHelper
    {
        /// <summary>
        /// 各项再按分隔符拆开，去掉空白项
        /// </summary>
        public static List<string> SplitArrayStr(string[] items, string separator)
        {
            List<string> list = new List<string>();
            if (items == null)
            {
                return list;
            }
            foreach (string item in items)
            {
                // Null or empty items add nothing; ["a,b", " c ,,d"] with "," gives [a, b, c, d].
                list.AddRange(SplitStrToStrList(item, separator));
            }
            return list;
        }

        /// <summary>
        /// 按分隔符拆开，去掉首尾空白与空项
        /// </summary>
        public static List<string> SplitStrToStrList(string text, string separator)
        {
            if (string.IsNullOrEmpty(text))
            {
                return new List<string>();
            }
            if (string.IsNullOrEmpty(separator))
            {
                // An empty separator returns the whole text trimmed as a single item, so
                // whitespace-only text yields one empty string here, unlike the split path.
                return new List<string> { text.Trim() };
            }
            // The separator matches as a whole string, so "||" splits "a||b" but not "a|b".
            return text.Split(new[] { separator }, StringSplitOptions.None)
                .Select(s => s.Trim()).Where(s => s.Length > 0).ToList();
        }
    }
}
