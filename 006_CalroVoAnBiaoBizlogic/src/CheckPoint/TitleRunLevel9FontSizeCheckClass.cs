/*
 * Declares the level-9 counterpart of the level-8 font size check point, with the same attribute,
 * overrides, helper signatures and field. Each override returns null whatever it is given. The
 * helpers have empty bodies and no caller inside the class, so the Document and its
 * LayoutCollector are left untouched. The rtnErrorMsgLst field stays null unless code outside the
 * class assigns it.
 */
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleRunLevel9FontSizeCheckClass : CheckBase
    {
        /// <summary>
        /// 记录错误信息
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst;

        #region Check
        public override CheckMsg Check(string checkpointName, Document doc, object checkProperty, FormatInfo curFormatInfoNode, LayoutCollector layoutCollector, int processID)
        {
            return null;
        }
        #endregion

        #region Optimize
        /// <summary>
        /// Makes no edit to doc and reports no result, because it returns null.
        /// </summary>
        public override CheckMsg Optimize(Document doc, object checkProperty, FormatInfo curFormatInfoNode, LayoutCollector layoutCollector, int processID)
        {
            return null;
        }

        private void OptParagraphFormat(string checkpointName, Document doc, FormatInfo curFormatInfoNode, Paragraph par, int processID, bool isTable)
        {
        }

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
            // Produces no rule description for curFormatInfoNode.
            return null;
        }
        #endregion
    }
}
