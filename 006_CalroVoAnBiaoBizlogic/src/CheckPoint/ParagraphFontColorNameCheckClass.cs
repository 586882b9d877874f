/*
 * Provides a paragraph font colour-and-name checker derived from CheckBase in which every override
 * returns null and every private helper returns straight away. No document, paragraph or font
 * passed in is read or changed. The public error-point list is created empty alongside each
 * instance.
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
    public class ParagraphFontColorNameCheckClass : CheckBase
    {
        /// <summary>
        /// Empty on construction; none of this class's methods add error points to it.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        public override CheckMsg Check(string strFilePath, Document objWord, object checkResult, FormatInfo pFormatInfo, LayoutCollector lyCollect, int sectionIndex)
        {
            return null;
        }

        /// <summary>
        /// Returns null without altering the document, whatever section index is given.
        /// </summary>
        public override CheckMsg Optimize(Document objWord, object checkResult, FormatInfo pFormatInfo, LayoutCollector lyCollect, int sectionIndex)
        {
            return null;
        }

        /// <summary>
        /// 段落检验
        /// </summary>
        private void CheckItem(string strFilePath, Document objWord, FormatInfo pFormatInfo, Paragraph pParagraph,
            int sectionIndex, bool bln_IsOptimize)
        {
            return;
        }

        /// <summary>
        /// 字体检验
        /// </summary>
        private void CheckSubItem(string strFilePath, Paragraph pParagraph, Font pFont, string strPararaph, FormatInfo pFormatInfo,
            Document objWord, int sectionIndex, Run pRun = null)
        {
            // Returns at once even when a run is supplied, since the optional run is not
            // consulted.
            return;
        }

        /// <summary>
        /// 段落优化
        /// </summary>
        private void OP_Paragraph(Font font, Paragraph pParagraph, FormatInfo pFormatInfo)
        {
            return;
        }        
        
        public override object GetCheckDetail(FormatInfo pFormatInfo)
        {
            return null;
        }
        
    }
}
