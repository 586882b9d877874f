/*
 * Static helpers that read or change Aspose.Words paragraphs. Some build the text used to describe
 * where a finding is, as a short quoted excerpt plus a page number. Others answer yes/no questions
 * about a paragraph: list item, title, inside a shape, list level. The rest write formatting in
 * place, such as proofing flags, first-line indent, font size and outline level. All of them
 * return quietly or give a default on a null paragraph.
 */
using System;
using System.Linq;
using Aspose.Words;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Utils
{
    /// <summary>
    /// 段落的读取与格式设置
    /// </summary>
    public static class WordHelper
    {
        /// <summary>
        /// 段落内容（去掉首尾空白与控制字符），用作提示中的段落描述
        /// </summary>
        public static string GetParagraphContent(Paragraph paragraph, FormatInfo formatInfo)
        {
            if (paragraph == null)
            {
                return "";
            }
            // The text export is trimmed, and anything longer than 20 characters is cut to its
            // first 20 plus an ellipsis; for example, a 30-character paragraph shows 20 characters
            // then "…".
            string text = paragraph.ToString(SaveFormat.Text).Trim();
            return "段落“" + (text.Length > 20 ? text.Substring(0, 20) + "…" : text) + "”";
        }

        /// <summary>
        /// 段落位置描述：页码与段落开头文字
        /// </summary>
        public static string GetParagraphLocation(Paragraph paragraph, FormatInfo formatInfo, int pageIndex)
        {
            // The page number comes from the caller, so it can come from a layout collector or
            // from GetParagraphPageIndex.
            return string.Format("第{0}页 {1}", pageIndex, GetParagraphContent(paragraph, formatInfo));
        }

        /// <summary>
        /// 段落所在页码（从 1 起）
        /// </summary>
        public static int GetParagraphPageIndex(Paragraph paragraph)
        {
            if (paragraph == null || paragraph.Document == null)
            {
                return 0;
            }
            // The page lookup is left to the paragraph's document.
            return paragraph.Document.GetPageByParagraph(paragraph);
        }

        /// <summary>
        /// 段落是否为列表项，且在正文段落序号 start~end 之间
        /// </summary>
        public static bool HasNumberList(Paragraph paragraph, int start, int end)
        {
            if (paragraph == null || !paragraph.IsListItem || paragraph.Document == null)
            {
                return false;
            }
            // The index counts only direct paragraphs of the first section's body. A paragraph
            // elsewhere gets -1 and so fails the range unless start is negative.
            int index = paragraph.Document.FirstSection.Body.Paragraphs.IndexOf(paragraph);
            // Both bounds are inclusive.
            return index >= start && index <= end;
        }

        /// <summary>
        /// 检查中不计拼写错误：段落标记不做校对
        /// </summary>
        public static void IgnoreSpellingErrors(Paragraph paragraph, FormatInfo formatInfo)
        {
            if (paragraph != null)
            {
                // Only the paragraph mark is marked; the text runs need
                // IgnoreSpellingErrorsOfRuns.
                paragraph.ParagraphBreakFont.NoProofing = true;
            }
        }

        /// <summary>
        /// 检查中不计拼写错误：段落中各 Run 不做校对
        /// </summary>
        public static void IgnoreSpellingErrorsOfRuns(Paragraph paragraph, FormatInfo formatInfo)
        {
            if (paragraph == null)
            {
                return;
            }
            foreach (Run run in paragraph.Runs)
            {
                run.Font.NoProofing = true;
            }
        }

        /// <summary>
        /// 段落是否在文本框（形状）中
        /// </summary>
        public static bool IsParaInTextBox(Paragraph paragraph)
        {
            // Climbs every ancestor up to the root, so a shape at any depth counts, not just the
            // direct parent.
            for (Node node = paragraph == null ? null : paragraph.ParentNode; node != null; node = node.ParentNode)
            {
                if (node.NodeType == NodeType.Shape)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 段落是否为标题（大纲级别不是正文）
        /// </summary>
        public static bool IsTitle(Paragraph paragraph, FormatInfo formatInfo)
        {
            // Any outline level other than body text counts as a title.
            return paragraph != null && paragraph.ParagraphFormat.OutlineLevel != OutlineLevel.BodyText;
        }

        /// <summary>
        /// 段落是否为列表中给定级别（从 0 起）的项
        /// </summary>
        public static bool IsWenhaoListLevel1(Paragraph paragraph, FormatInfo formatInfo, int level)
        {
            // The level is zero-based, so passing 0 matches top-level list items.
            return paragraph != null && paragraph.IsListItem && paragraph.ListFormat.ListLevelNumber == level;
        }

        /// <summary>
        /// 去掉正文中首行缩进为负（悬挂）且不是列表项的段落的悬挂缩进
        /// </summary>
        public static void RemoveNotoneIndent(Document doc)
        {
            if (doc == null)
            {
                return;
            }
            // Direct paragraphs of the first section's body only; paragraphs in tables or later
            // sections keep their hanging indent.
            foreach (Paragraph paragraph in doc.FirstSection.Body.Paragraphs)
            {
                if (!paragraph.IsListItem && paragraph.ParagraphFormat.FirstLineIndent < 0)
                {
                    paragraph.ParagraphFormat.FirstLineIndent = 0;
                }
            }
        }

        /// <summary>
        /// 按首行缩进值（磅）设段落字号：首行缩进两字符，字号为缩进的一半
        /// </summary>
        public static void SetParagraphFont(Paragraph paragraph, double firstLineIndent)
        {
            if (paragraph == null || firstLineIndent <= 0)
            {
                return;
            }
            foreach (Run run in paragraph.Runs)
            {
                // For example, a 24-point indent gives 12-point runs. The paragraph mark's font is
                // left as it is.
                run.Font.Size = firstLineIndent / 2;
            }
        }

        /// <summary>
        /// 设首行缩进（磅）
        /// </summary>
        public static void SetParagraphIndent(Paragraph paragraph, double firstLineIndent)
        {
            if (paragraph != null)
            {
                paragraph.ParagraphFormat.FirstLineIndent = firstLineIndent;
            }
        }

        /// <summary>
        /// 把首行缩进限定在 min~max（磅）之间
        /// </summary>
        public static void SetParagraphIndent(Paragraph paragraph, double min, double max)
        {
            if (paragraph == null)
            {
                return;
            }
            // Assumes min <= max. For example, with min 20 and max 30, an indent of 10 becomes 20,
            // 35 becomes 30, and 25 is kept.
            double indent = paragraph.ParagraphFormat.FirstLineIndent;
            if (indent < min)
            {
                paragraph.ParagraphFormat.FirstLineIndent = min;
            }
            else if (indent > max)
            {
                paragraph.ParagraphFormat.FirstLineIndent = max;
            }
        }

        /// <summary>
        /// 列表项段落设为正文级别，左缩进清零，首行缩进取给定值
        /// </summary>
        public static void SetParagraphLevel(Paragraph paragraph, double firstLineIndent)
        {
            if (paragraph == null)
            {
                return;
            }
            // The outline level, left indent and first-line indent are written whether or not the
            // paragraph is a list item.
            paragraph.ParagraphFormat.OutlineLevel = OutlineLevel.BodyText;
            paragraph.ParagraphFormat.LeftIndent = 0;
            paragraph.ParagraphFormat.FirstLineIndent = firstLineIndent;
        }
    }
}
