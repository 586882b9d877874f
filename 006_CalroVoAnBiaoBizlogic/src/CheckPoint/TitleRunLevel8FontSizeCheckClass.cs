/*
 * Declares a paragraph-level check point that derives from CheckBase and is registered through the
 * CheckMethod attribute. Its Check, Optimize and GetCheckDetail overrides each return null for any
 * arguments. The three private helpers have empty bodies and are not called by the overrides, so
 * no document, layout or format node is read or changed. The public rtnErrorMsgLst field is never
 * assigned here and stays null unless other code sets it.
 */
using System.Collections.Generic;
using Aspose.Words.Layout;
using Aspose.Words;
using Aspose.Words.Drawing;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Core;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleRunLevel8FontSizeCheckClass : CheckBase
    {
        /// <summary>
        /// 记录错误信息
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst;

        #region Check
        /// <summary>
        /// Ignores all six parameters, so a caller receives null rather than a CheckMsg.
        /// </summary>
        public override CheckMsg Check(string checkpointName, Document doc, object checkProperty, FormatInfo curFormatInfoNode, LayoutCollector layoutCollector, int processID)
        {
            return null;
        }
        #endregion

        #region Optimize
        public override CheckMsg Optimize(Document doc, object checkProperty, FormatInfo curFormatInfoNode, LayoutCollector layoutCollector, int processID)
        {
            return null;
        }

        private void OptParagraphFormat(string checkpointName, Document doc, FormatInfo curFormatInfoNode, Paragraph par, int processID, bool isTable)
        {
        }

        /// <summary>
        /// The run parameter defaults to null when omitted.
        /// </summary>
        private void OptFont(string checkpointName, Paragraph fmtPar, Font font, string fonttype, FormatInfo curFormatInfoNode, int processID, Document doc, Run run = null)
        {
        }

        private void OptTitleFormat(Font fmtFont, Paragraph srcpPara, FormatInfo curFormatInfoNode)
        {
        }
        #endregion

        #region GetCheckDetail
        /// <summary>
        /// 返回规则描述
        /// </summary>
        public override object GetCheckDetail(FormatInfo curFormatInfoNode)
        {
            return null;
        }
        #endregion
    }
}
