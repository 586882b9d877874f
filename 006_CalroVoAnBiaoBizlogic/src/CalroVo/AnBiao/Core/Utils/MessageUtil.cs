/*
 * Turns a (title, message) pair from an automatic-check rule into a DocErrorPoint and passes it to
 * ErrorMsg.Add, which keeps it in the current thread's pending list. Both public methods build the
 * point through CreatePoint. The font variant then adds the run, the font name and size, and the
 * line's start position.
 */
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Core.Utils
{
    /// <summary>
    /// 自动检查规则的提示：把一条提示（标题，内容）记为错误点，交 ErrorMsg 汇总。
    /// </summary>
    public static class MessageUtil
    {
        /// <summary>
        /// 段落级提示
        /// </summary>
        public static void AddParagraphMessage(KeyValuePair<string, string> item2, AutomaticMsgBase auto, object pobj, LayoutCollector lc,
            string checkType, FormatInfo fi, object cp, Document doc, int surplus)
        {
            ErrorMsg.Add(CreatePoint(item2, auto, pobj, lc, checkType, fi, doc));
        }

        /// <summary>
        /// 行内字体级提示：记下字体、Run 与行首位置
        /// </summary>
        public static void AddFontMessage(KeyValuePair<string, string> item2, AutomaticMsgBase auto, object pobj, LayoutCollector lc,
            string checkType, FormatInfo fi, object cp, Document doc, int surplus, Font font, Run run, LineNumUtil.Line line)
        {
            DocErrorPoint point = CreatePoint(item2, auto, pobj, lc, checkType, fi, doc);
            point.SourceRun = run;
            if (font != null)
            {
                point.ErrFont = font.Name;
                point.ErrFontsize = font.Size.ToString();
            }
            if (line != null)
            {
                // ErrLine is stored as text and holds the line's starting character offset from
                // LineNumUtil, not a line number.
                point.ErrLine = line.lineStart.ToString();
            }
            ErrorMsg.Add(point);
        }

        private static DocErrorPoint CreatePoint(KeyValuePair<string, string> item2, AutomaticMsgBase auto, object pobj, LayoutCollector lc,
            string checkType, FormatInfo fi, Document doc)
        {
            Paragraph para = pobj as Paragraph;
            // Only a Paragraph gets a paragraph-bound point. Any other object, including null,
            // gives a point without a paragraph, so no page number is set for it.
            DocErrorPoint point = para != null ? new DocErrorPoint(para) : new DocErrorPoint();
            point.ErrorTitle = item2.Key;
            point.ErrorMessage = item2.Value;
            point.errorMessage = item2.Value;
            point.ErrorMsg = item2.Value;
            point.ErrorType = checkType;
            point.CheckResult = GlobalContext.CheckResult.ERROR;
            // The rule value the check expects is kept on the point; with no rule it stays null.
            point.DestionationValue = auto == null ? null : auto.msg;
            if (doc != null)
            {
                point.Document = doc;
                point.FileName = doc.OriginalFileName;
                if (para != null)
                {
                    // Pages are looked up only when doc is given, even if a collector is passed.
                    // The collector is preferred; otherwise the document's GetPageByParagraph is
                    // used.
                    point.PageNum = lc != null ? lc.GetStartPageIndex(para) : doc.GetPageByParagraph(para);
                }
            }
            if (fi != null)
            {
                point.DocID = fi.DocID;
            }
            return point;
        }
    }
}
