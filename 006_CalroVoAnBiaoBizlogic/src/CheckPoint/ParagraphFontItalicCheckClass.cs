/*
 * Declares a paragraph check registered through the CheckMethod attribute. Check, Optimize and
 * GetCheckDetail each return null, so a caller gets no message, no document change and no detail
 * object. The private helpers have empty bodies.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Bizlogic.Utility;
using CalroVo.AnBiao.Core.Model;
using System.Collections.Generic;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 标题下的斜体检测
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class ParagraphFontItalicCheckClass : CheckBase
    {
        /// <summary>
        /// Not assigned in this class, so it holds null unless a caller sets it.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst;

        public override CheckMsg Check(string reportId, Document doc, object Paras, FormatInfo fmtInfo, LayoutCollector layout, int curTh)
        {
            return null;
        }

        public override CheckMsg Optimize(Document doc, object Paras, FormatInfo fmtInfo, LayoutCollector layout, int curTh)
        {
            return null;
        }

        private void CheckParagraph(string reportId, Document doc, FormatInfo fmtInfo, Paragraph para, int curTh, bool bAddLevel1)
        {
        }

        /// <summary>
        /// Run defaults to null when omitted, and the body does nothing with any of its arguments.
        /// </summary>
        private void AddErrorPoint(string reportId, Paragraph p, Font font, string errorLevel, FormatInfo fmtInfo, Document doc, int curTh, Run run = null)
        {
        }

        private void FixFont(Font font, Paragraph p, FormatInfo fmtInfo)
        {
        }

        public override object GetCheckDetail(FormatInfo fmtInfo)
        {
            return null;
        }
    }
}
