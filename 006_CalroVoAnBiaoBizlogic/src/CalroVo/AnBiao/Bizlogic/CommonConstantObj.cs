/*
 * Provides static lookup tables for Chinese font size names (relative ordinal and point size in
 * tenths) and for display names of paragraph alignments. GetFontSize runs the point table in
 * reverse: it scans for an entry whose point value matches the given size and falls back to the
 * number's text. The tables are shared get-only properties, but the dictionaries themselves can
 * still be changed by any caller.
 */
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;

namespace CalroVo.AnBiao.Bizlogic
{
    /// <summary>
    /// 中文字号、对齐方式等常量表
    /// </summary>
    public static class CommonConstantObj
    {
        /// <summary>
        /// 中文字号名 -> 号数（“小”号记为 号数 + 0.5，如 小四 = 4.5；初号为 0）
        /// </summary>
        public static Dictionary<string, List<double>> ChineseWordSizeList { get; } = new Dictionary<string, List<double>>
        {
            { "初号", new List<double> { 0 } },
            { "小初", new List<double> { 0.5 } },
            { "一号", new List<double> { 1 } },
            { "小一", new List<double> { 1.5 } },
            { "二号", new List<double> { 2 } },
            { "小二", new List<double> { 2.5 } },
            { "三号", new List<double> { 3 } },
            { "小三", new List<double> { 3.5 } },
            { "四号", new List<double> { 4 } },
            { "小四", new List<double> { 4.5 } },
            { "五号", new List<double> { 5 } },
            { "小五", new List<double> { 5.5 } },
            { "六号", new List<double> { 6 } },
            { "小六", new List<double> { 6.5 } },
            { "七号", new List<double> { 7 } },
            { "八号", new List<double> { 8 } }
        };

        /// <summary>
        /// 中文字号名 -> 磅值 × 10
        /// </summary>
        public static Dictionary<string, int> ChineseWordSizeNumListDic { get; } = new Dictionary<string, int>
        {
            { "初号", 420 }, { "小初", 360 }, { "一号", 260 }, { "小一", 240 },
            { "二号", 220 }, { "小二", 180 }, { "三号", 160 }, { "小三", 150 },
            { "四号", 140 }, { "小四", 120 }, { "五号", 105 }, { "小五", 90 },
            { "六号", 75 }, { "小六", 65 }, { "七号", 55 }, { "八号", 50 }
        };

        /// <summary>
        /// 对齐方式 -> 中文名
        /// </summary>
        public static Dictionary<ParagraphAlignment, string> ParagraphAlignmentMark { get; } = new Dictionary<ParagraphAlignment, string>
        {
            { ParagraphAlignment.Left, "左对齐" },
            { ParagraphAlignment.Center, "居中" },
            { ParagraphAlignment.Right, "右对齐" },
            { ParagraphAlignment.Justify, "两端对齐" },
            { ParagraphAlignment.Distributed, "分散对齐" }
        };
    }

    /// <summary>
    /// 字号换算
    /// </summary>
    public static class DicUtilsHelper
    {
        /// <summary>
        /// 磅值对应的中文字号名（如 12 -> 小四）；不是中文字号时为磅值文字
        /// </summary>
        public static string GetFontSize(double size)
        {
            // Scans all 16 entries linearly. The tenths values are all distinct, so at most one
            // name can match.
            foreach (KeyValuePair<string, int> item in CommonConstantObj.ChineseWordSizeNumListDic)
            {
                // Divides by 10.0 to get points. For example, 10.5 matches 105 / 10.0 = 10.5,
                // giving 五号, and 12 matches 120, giving 小四. The 0.01 tolerance absorbs floating
                // error, such as 10.499.
                if (System.Math.Abs(item.Value / 10.0 - size) < 0.01)
                {
                    return item.Key;
                }
            }
            // A size with no Chinese name comes back as its own text, formatted with the current
            // culture. For example, 11 gives "11".
            return size.ToString();
        }
    }
}
