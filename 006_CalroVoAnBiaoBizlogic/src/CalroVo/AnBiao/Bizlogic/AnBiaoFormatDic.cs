/*
 * Turns a format category and a raw format value into a readable description, or returns the raw
 * value when there is none. The lookup table is one static nested dictionary shared by every
 * caller.
 */
using System.Collections.Generic;

namespace CalroVo.AnBiao.Bizlogic
{
    /// <summary>
    /// 格式值的说明文字
    /// </summary>
    public static class AnBiaoFormatDic
    {
        /// <summary>
        /// 格式类别 -> 值 -> 说明
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> Summaries { get; } = new Dictionary<string, Dictionary<string, string>>
        {
            {
                "LineSpacing", new Dictionary<string, string>
                {
                    { "12磅", "单倍行距" },
                    { "18磅", "1.5倍行距" },
                    { "24磅", "2倍行距" }
                }
            }
        };

        /// <summary>
        /// 值的说明，没有时为值本身
        /// </summary>
        public static string GetFormatBySummary(string category, string value)
        {
            Dictionary<string, string> values;
            string summary;
            // Any null argument, unknown category or unknown value skips the lookup. For example,
            // ("LineSpacing", "18磅") yields "1.5倍行距".
            if (category != null && value != null && Summaries.TryGetValue(category, out values) && values.TryGetValue(value, out summary))
            {
                return summary;
            }
            // Fallback: ("LineSpacing", "20磅") comes back unchanged as "20磅".
            return value;
        }
    }
}
