/*
 * Defines a paragraph font colour checker on CheckBase with the same shape as the paragraph font
 * checker. The public check, optimize and detail overrides each return null, and the private
 * helpers for paragraphs, fonts and optimization return without touching their inputs. Its
 * error-point list is a public field initialised empty.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using System.Collections.Generic;
using CalroVo.AnBiao.Bizlogic;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 段落字体检查
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class ParagraphFontColorCheckClass : CheckBase
    {
        /// <summary>
        /// Starts as an empty list per instance and is not filled by any code in this class.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        /// <summary>
        /// Null is the result regardless of the document or section passed in.
        /// </summary>
        public override CheckMsg Check(string strFilePath, Document objWord, object checkResult, FormatInfo pFormatInfo, LayoutCollector lyCollect, int sectionIndex)
        {
            return null;
        }

        public override CheckMsg Optimize(Document objWord, object checkResult, FormatInfo pFormatInfo, LayoutCollector lyCollect, int sectionIndex)
        {
            return null;
        }

        /// <summary>
        /// 段落检验
        /// </summary>
        private void CheckItem(string strFilePath, Document objWord, FormatInfo pFormatInfo, Paragraph pParagraph, int sectionIndex, bool bln_IsOptimize)
        {
            // Returns immediately, so the optimize flag changes nothing here.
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

        public override object GetCheckDetail(FormatInfo pFormatInfo)
        {
            return null;
        }
    }
}
