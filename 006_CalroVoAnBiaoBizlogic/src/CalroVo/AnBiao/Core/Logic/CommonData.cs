/*
 * Holds shared lookups for font checks: a static, settable setting for how Chinese punctuation is
 * checked, a map from Western spellings of Chinese font names to their Chinese names, and a search
 * for the language zone that covers a paragraph by its position in the body. FEConHead is one
 * static instance, so every caller reads and changes the same setting.
 */
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Core.Logic
{
    /// <summary>
    /// 字体检查的公共数据
    /// </summary>
    public static class CommonData
    {
        /// <summary>
        /// 中文标点（括号、引号、书名号）的检查位置设置
        /// </summary>
        public class CrtFontFEConHead
        {
            /// <summary>
            /// 是否对中文标点做特别处理
            /// </summary>
            public bool HasFE { get; set; }
            /// <summary>
            /// 只检查 Run 首字符（1）或末字符（2）处的标点
            /// </summary>
            public int Position { get; set; } = 1;
        }

        /// <summary>
        /// 当前的中文标点检查设置
        /// </summary>
        public static CrtFontFEConHead FEConHead { get; set; } = new CrtFontFEConHead();

        /// <summary>
        /// 西文字体名 -> 中文字体名
        /// </summary>
        private static readonly Dictionary<string, string> FontAlias = new Dictionary<string, string>
        {
            { "SimSun", "宋体" },
            { "SimHei", "黑体" },
            { "KaiTi", "楷体" },
            { "KaiTi_GB2312", "楷体_GB2312" },
            { "FangSong", "仿宋" },
            { "FangSong_GB2312", "仿宋_GB2312" },
            { "Microsoft YaHei", "微软雅黑" },
            { "NSimSun", "新宋体" },
            { "STSong", "华文宋体" },
            { "STKaiti", "华文楷体" },
            { "STFangsong", "华文仿宋" }
        };

        /// <summary>
        /// 字体名的中文写法：西文写法的中文字体换为中文名，其他原样返回
        /// </summary>
        public static string GetFEAlterCharOfWest(string fontName, string langName)
        {
            string name;
            // The dictionary uses the default case-sensitive comparer, so "SimHei" becomes "黑体"
            // but "simhei" or any unlisted name is returned unchanged. langName is not used, and a
            // null fontName returns null.
            if (fontName != null && FontAlias.TryGetValue(fontName, out name))
            {
                return name;
            }
            return fontName;
        }

        /// <summary>
        /// 段落所在的语言区域：按段落在正文中的序号查找格式中的区域，没有时返回 null
        /// </summary>
        public static ParagraphFormatInfo getLangZoneByParaIndex(Body body, Paragraph paragraph, FormatInfo formatInfo)
        {
            if (body == null || paragraph == null || formatInfo == null || formatInfo.LangZones == null)
            {
                return null;
            }
            // Body.Paragraphs holds only paragraphs that are direct children of the body, so any
            // other paragraph gets -1 here and the method returns null.
            int index = body.Paragraphs.IndexOf(paragraph);
            if (index < 0)
            {
                return null;
            }
            // Both bounds are inclusive, so a zone with StartIndex 3 and EndIndex 7 covers indexes
            // 3 through 7. If zones overlap, the first one in list order wins.
            return formatInfo.LangZones.FirstOrDefault(z => z != null && index >= z.StartIndex && index <= z.EndIndex);
        }
    }
}
