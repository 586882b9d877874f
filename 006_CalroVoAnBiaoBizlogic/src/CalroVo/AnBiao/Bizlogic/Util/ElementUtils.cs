/*
 * Inspects paragraphs for shapes and trims leading and trailing whitespace across runs. Run text
 * is changed in place, and no runs are removed.
 */
using System.Linq;
using Aspose.Words;

namespace CalroVo.AnBiao.Bizlogic.Util
{
    /// <summary>
    /// 段落元素的判断与整理
    /// </summary>
    public static class ElementUtils
    {
        /// <summary>
        /// 段落是否只有图片（含形状、没有文字）
        /// </summary>
        public static bool IsParagraphImage(Paragraph paragraph)
        {
            if (paragraph == null)
            {
                return false;
            }
            // Both tests are needed. A paragraph with a shape plus any visible text is not
            // image-only, and one with no shape is never image-only, even if blank.
            return paragraph.GetChildNodes(NodeType.Shape, true).Count > 0
                && paragraph.ToString(SaveFormat.Text).Trim().Length == 0;
        }

        /// <summary>
        /// 段落中是否有图片或图表（形状）
        /// </summary>
        public static bool ParagraphHasImageChart(Paragraph paragraph)
        {
            // Any shape at any depth counts.
            return paragraph != null && paragraph.GetChildNodes(NodeType.Shape, true).Count > 0;
        }

        /// <summary>
        /// 去掉段落首（start）、尾（end）的空白字符
        /// </summary>
        public static void TrimWhiteSpace(Paragraph paragraph, bool start, bool end)
        {
            if (paragraph == null)
            {
                return;
            }
            // Copied into a list so the end pass can index backwards.
            var runs = paragraph.Runs.ToList();
            if (start)
            {
                foreach (Run run in runs)
                {
                    // Runs that trim to nothing are emptied, not removed, and trimming stops at
                    // the first run with text left: runs [" ", " ab "] become ["", "ab "].
                    string text = run.Text.TrimStart();
                    run.Text = text;
                    if (text.Length > 0)
                    {
                        break;
                    }
                }
            }
            if (end)
            {
                for (int i = runs.Count - 1; i >= 0; i--)
                {
                    // Mirrors the start pass from the last run, so with both flags ["", "ab ", "c
                    // "] ends as ["", "ab ", "c"].
                    string text = runs[i].Text.TrimEnd();
                    runs[i].Text = text;
                    if (text.Length > 0)
                    {
                        break;
                    }
                }
            }
        }
    }
}
