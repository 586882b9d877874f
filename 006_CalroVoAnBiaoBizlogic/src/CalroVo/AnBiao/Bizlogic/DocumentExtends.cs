/*
 * Extension methods used by checks. One fills an error point's location from a document node.
 * Others test whether a paragraph belongs to a catalog, copy a paragraph's page and left indent
 * into a rectangle, and wrap the null-or-whitespace string tests.
 */
using System.Linq;
using Aspose.Words;
using CalroVo.AnBiao.Core.Common;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic
{
    /// <summary>
    /// 检查点用到的文档、段落与字符串扩展
    /// </summary>
    public static class DocumentExtends
    {
        /// <summary>
        /// 以节点补全错误点的定位（文档、段落、页码、文字）并返回它
        /// </summary>
        public static DocErrorPoint SetDocErrorPoint(this Document doc, DocErrorPoint point, Node node)
        {
            // A null point passes straight through as null and nothing is set.
            if (point == null)
            {
                return null;
            }
            Paragraph paragraph = node.GetParentParagraph();
            point.Document = doc;
            point.FileName = doc.OriginalFileName;
            point.StartNode = node;
            // Paragraph fields are set only when the node has a parent paragraph; otherwise the
            // point keeps whatever Paragraph, ParagraphIndex and text it already held.
            if (paragraph != null)
            {
                point.Paragraph = paragraph;
                // The index counts only the paragraphs of the first section's body.
                point.ParagraphIndex = doc.FirstSection.Body.Paragraphs.IndexOf(paragraph);
                point.text = paragraph.ToString(SaveFormat.Text).Trim();
            }
            // The page is looked up from the paragraph, or from the node itself when there is
            // none, and the same value goes to both PageNum and pageIndex.
            point.PageNum = doc.GetPageByParagraph(paragraph ?? node);
            point.pageIndex = point.PageNum;
            return point;
        }

        /// <summary>
        /// 段落是否在目录区域：目录样式（TOC 1~9）段落，或在目录域结果中
        /// </summary>
        public static bool IsInCatalogArea(this Paragraph paragraph, string checkName)
        {
            if (paragraph == null)
            {
                return false;
            }
            StyleIdentifier style = paragraph.ParagraphFormat.StyleIdentifier;
            // TOC 1 to TOC 9 form one contiguous StyleIdentifier range, so a single test covers
            // every catalog level.
            if (style >= StyleIdentifier.Toc1 && style <= StyleIdentifier.Toc9)
            {
                return true;
            }
            // GetText keeps field code text, so a paragraph containing either string counts even
            // when its style is not a catalog style.
            return paragraph.GetText().Contains("TOC \\") || paragraph.GetText().Contains("TOC HYPERLINK");
        }

        /// <summary>
        /// 段落的标记区域：页码与左右缩进（没有排版，纵向位置不可得）
        /// </summary>
        public static void ToQBRectRange(this Paragraph paragraph, QBRectRange rect)
        {
            if (paragraph == null || rect == null)
            {
                return;
            }
            // Only Page and Left are written, and Top and Width keep their previous values; Left
            // is the paragraph's left indent in points.
            rect.Page = paragraph.Document.GetPageByParagraph(paragraph);
            rect.Left = paragraph.ParagraphFormat.LeftIndent;
        }

        /// <summary>
        /// 字符串是否为 null、空或只有空白
        /// </summary>
        public static bool IsNullOrWhiteSpace(this string text)
        {
            // Being an extension method, it can be called on a null string and returns true for
            // it.
            return string.IsNullOrWhiteSpace(text);
        }

        /// <summary>
        /// 字符串是否有非空白的内容
        /// </summary>
        public static bool IsNotEmpty(this string text)
        {
            // Whitespace-only text counts as empty, so "  " gives false.
            return !string.IsNullOrWhiteSpace(text);
        }
    }
}
