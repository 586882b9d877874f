/*
 * Compares required and actual format values for catalog checks and writes format values onto
 * paragraph runs. CheckTextBetween decides whether a label applies to a slice of content; when it
 * does, it stores the tolerance in the static XRange. CheckText compares numbers within a
 * tolerance, or text exactly. SetDocRunPr copies font settings from a FormatInfo onto runs. XRange
 * and XDisPlayRange are static and shared by every caller.
 */
using System;
using System.Globalization;
using System.Linq;
using Aspose.Words;
using CalroVo.AnBiao.Bizlogic;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Core
{
    /// <summary>
    /// 比较内容的类型
    /// </summary>
    public enum ContentType
    {
        TEXT,
        NUMBER
    }

    /// <summary>
    /// 比较的格式范围
    /// </summary>
    public enum RangeType
    {
        FONT,
        PARAGRAPHFORMAT
    }

    /// <summary>
    /// 目录格式检查的比较工具
    /// </summary>
    public static class CheckUtil
    {
        /// <summary>
        /// 显示用的默认容差
        /// </summary>
        public static double XDisPlayRange { get; set; } = 0.5;

        /// <summary>
        /// 当前的容差；-1 表示未设置
        /// </summary>
        public static double XRange { get; set; } = -1;

        /// <summary>
        /// 比较要求值与实际值：两者都是数字时相差不超过 range 即相符，否则按文字比较（ignoreCase 时不分大小写，trim 时去掉首尾空白）
        /// </summary>
        public static CheckMsg CheckText(string expected, bool ignoreCase, bool trim, string actual, double range, ContentType contentType,
            FormatInfo formatInfo, Paragraph paragraph, RangeType rangeType)
        {
            // Null values count as empty strings, so null and "" compare equal.
            string e = trim ? (expected ?? "").Trim() : expected ?? "";
            string a = trim ? (actual ?? "").Trim() : actual ?? "";
            double ev, av;
            bool match;
            // Both sides parse with the invariant culture, so "10.5" is a number but "10,5" is not
            // and falls through to text comparison.
            if (double.TryParse(e, NumberStyles.Float, CultureInfo.InvariantCulture, out ev) && double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out av))
            {
                // A negative range acts as 0. With range 0.5, "10.5" against "10.9" matches
                // (difference 0.4), and with range 0, "12" against "12.0" still matches.
                match = Math.Abs(ev - av) <= Math.Max(range, 0);
            }
            else
            {
                // Text comparison is ordinal, so full-width and half-width forms of a character
                // differ.
                match = string.Equals(e, a, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
            }
            string what = rangeType == RangeType.FONT ? "字体" : "段落格式";
            // The message names font or paragraph format by rangeType; on a mismatch it quotes the
            // compared values after any trimming.
            string message = match ? what + "符合要求" : string.Format("{0}不符合要求：应为{1}，实际为{2}", what, e, a);
            return new CheckMsg(match, message, paragraph);
        }

        /// <summary>
        /// 标签是否适用于该内容：内容（start~end，end 为 -1 时到末尾）含标签，或格式的样式即该标签；适用时以 range 为当前容差
        /// </summary>
        public static bool CheckTextBetween(string label, double range, string content, ContentType contentType, int start, int end,
            Node node, FormatInfo formatInfo, RangeType rangeType)
        {
            string text = content ?? "";
            // start is clamped into 0..length, and a non-negative end is capped at the length; an
            // empty or inverted slice leaves part empty.
            int from = Math.Min(Math.Max(start, 0), text.Length);
            int to = end < 0 ? text.Length : Math.Min(end, text.Length);
            string part = to > from ? text.Substring(from, to - from) : "";
            // A null or empty label is found in any part, so it always applies. The style test
            // ignores spaces and case, so label "toc1" applies to StyleFormat "TOC 1". Example:
            // content "Title: TOC 1" with start 7 and end -1 gives part "TOC 1", which contains
            // label "toc 1".
            bool applies = part.IndexOf(label ?? "", StringComparison.OrdinalIgnoreCase) >= 0
                || (formatInfo != null && string.Equals((formatInfo.StyleFormat ?? "").Replace(" ", ""), (label ?? "").Replace(" ", ""), StringComparison.OrdinalIgnoreCase));
            if (applies)
            {
                // The shared XRange is replaced only on a match, so it holds the range of the
                // latest matching call; a non-match leaves the earlier value.
                XRange = range;
            }
            return applies;
        }

        /// <summary>
        /// 文字中是否有中文字符
        /// </summary>
        public static bool HasChinese(string text)
        {
            // Same U+4E00–U+9FFF range as FormatCheck.CharacterFit; null or empty text gives
            // false.
            return !string.IsNullOrEmpty(text) && text.Any(c => c >= '\u4e00' && c <= '\u9fff');
        }

        /// <summary>
        /// 按格式的 FontFormat 分组（FontName、FontSize、Bold、Italic）设置段落中各 Run 的字体
        /// </summary>
        public static void SetDocRunPr(Document doc, Paragraph paragraph, FormatInfo formatInfo)
        {
            if (paragraph == null || formatInfo == null)
            {
                return;
            }
            // The four values are read once from the FontFormat group and reused for every run.
            string name = formatInfo.GetCurrentFormatInfo("FontFormat", "FontName");
            string size = formatInfo.GetCurrentFormatInfo("FontFormat", "FontSize");
            string bold = formatInfo.GetCurrentFormatInfo("FontFormat", "Bold");
            string italic = formatInfo.GetCurrentFormatInfo("FontFormat", "Italic");
            foreach (Run run in paragraph.Runs)
            {
                // Each value is applied only when present and parseable; otherwise that property
                // of the run stays as it was.
                if (!string.IsNullOrEmpty(name))
                {
                    run.Font.Name = name;
                }
                double points;
                // Size must parse as an invariant-culture number of points, so "10.5" sets 10.5
                // while a named size is ignored.
                if (double.TryParse(size, NumberStyles.Float, CultureInfo.InvariantCulture, out points))
                {
                    run.Font.Size = points;
                }
                bool flag;
                // bool.TryParse accepts "true" or "false" in any case, so a value such as "1" or
                // "yes" leaves bold and italic unchanged.
                if (bool.TryParse(bold, out flag))
                {
                    run.Font.Bold = flag;
                }
                if (bool.TryParse(italic, out flag))
                {
                    run.Font.Italic = flag;
                }
            }
        }
    }
}
