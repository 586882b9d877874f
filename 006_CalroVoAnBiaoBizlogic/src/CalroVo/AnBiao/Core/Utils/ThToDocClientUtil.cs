/*
 * Finds the style name used for headings at a given outline level. It first tries the built-in
 * heading names in English or Chinese, then any style whose paragraph format has that outline
 * level.
 */
using System.Linq;
using Aspose.Words;

namespace CalroVo.AnBiao.Core.Utils
{
    /// <summary>
    /// 文档样式的读取
    /// </summary>
    public static class ThToDocClientUtil
    {
        /// <summary>
        /// 该大纲级别的标题样式名：先取内置标题样式（Heading N），没有时取大纲级别为该级的段落样式，都没有（或为正文级别）返回空串
        /// </summary>
        public static string GetStyleNameOrName(Document doc, OutlineLevel outlineLevel)
        {
            if (doc == null || outlineLevel == OutlineLevel.BodyText)
            {
                return "";
            }
            // Example: OutlineLevel.Level2 becomes 2, so the names tried are "Heading 2", "heading
            // 2" and "标题 2". Each comparison is exact and case-sensitive.
            int level = (int)outlineLevel + 1;
            foreach (Style style in doc.Styles)
            {
                if (style.Name == "Heading " + level || style.Name == "heading " + level || style.Name == "标题 " + level)
                {
                    return style.Name;
                }
            }
            foreach (Style style in doc.Styles)
            {
                // Styles without a paragraph format are passed over, and the first matching style
                // in collection order wins.
                if (style.ParagraphFormat != null && style.ParagraphFormat.OutlineLevel == outlineLevel)
                {
                    return style.Name;
                }
            }
            return "";
        }
    }
}
