/*
 * Declares a paragraph font checker derived from CheckBase whose check, optimize and detail
 * overrides each return null without reading any argument. Its private paragraph, font and
 * optimization helpers return at once, and its public error-point list starts empty.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using System.Collections.Generic;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Core;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 段落字体检查
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class ParagraphFontCheckClass : CheckBase
    {
        /// <summary>
        /// Created empty with each instance; no method in this class adds entries to it.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        /// <summary>
        /// Returns null for any file path, document or section index; the layout collector and
        /// prior result go unread.
        /// </summary>
        public override CheckMsg Check(string strFilePath, Document objWord, object checkResult, FormatInfo pFormatInfo, LayoutCollector lyCollect, int sectionIndex)
        {
            return null;
        }

        /// <summary>
        /// Returns null and makes no change to the passed document.
        /// </summary>
        public override CheckMsg Optimize(Document objWord, object checkResult, FormatInfo pFormatInfo, LayoutCollector lyCollect, int sectionIndex)
        {
            return null;
        }

        /// <summary>
        /// 段落检验
        /// </summary>
        private void CheckItem(string strFilePath, Document objWord, FormatInfo pFormatInfo, Paragraph pParagraph, int sectionIndex, bool bln_IsOptimize)
        {
            return;
        }

        /// <summary>
        /// 字体检验
        /// </summary>
        private void CheckSubItem(string strFilePath, Paragraph pParagraph, Font font, string strPararaph, FormatInfo pFormatInfo,
            Document objWord, int sectionIndex, Run pRun = null)
        {
            return;
        }

        /// <summary>
        /// 段落优化
        /// </summary>
        private void OP_Paragraph(Font font, Paragraph pParagraph, FormatInfo pFormatInfo)
        {
            return;
        }

        /// <summary>
        /// Returns null whatever format info is supplied.
        /// </summary>
        public override object GetCheckDetail(FormatInfo pFormatInfo)
        {
            return null;
        }
    }
}
