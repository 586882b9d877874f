/*
 * Declares a paragraph-level check point for CheckBase, registered with the same CheckMethod
 * arguments as the title font size checks. Its Check, Optimize and GetCheckDetail overrides each
 * return null whatever they are given. The private OptParagraphFormat, OptFont and OptTitleFormat
 * helpers have empty bodies and are not called by the overrides, so running this check point
 * leaves the Document and its layout unchanged. The rtnErrorMsgLst field is not assigned anywhere
 * in the class and stays null unless outside code sets it.
 */
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Drawing;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Core;
using Aspose.Words.Lists;
using Aspose.Words.Tables;
using Aspose.Words.Layout;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleScalingLevel1CheckClass : CheckBase
    {
        /// <summary>
        /// 记录错误信息
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst;
        #region Check
        /// <summary>
        /// 校验文档是否符合规则要求
        /// </summary>
        /// <param name="checkpointName">规则名称</param>
        /// <param name="doc">文档</param>
        /// <param name="checkProperty">封装规则配置参数的对象</param>
        /// <param name="curFormatInfoNode">当前检查模块</param>
        public override CheckMsg Check(string checkpointName, Document doc, object checkProperty,
            FormatInfo curFormatInfoNode, LayoutCollector layoutCollector, int processID)
        {
            // Returns null without reading checkpointName, doc, checkProperty, curFormatInfoNode,
            // layoutCollector or processID, so a caller gets null rather than a CheckMsg from this
            // check.
            return null;
        }
        #endregion

        #region Optimize
        /// <summary>
        /// 优化文档
        /// </summary>
        /// <param name="doc">文档</param>
        /// <param name="checkProperty">封装规则配置参数的对象</param>
        /// <param name="curFormatInfoNode">当前检查模块</param>
        public override CheckMsg Optimize(Document doc, object checkProperty, FormatInfo curFormatInfoNode, LayoutCollector layoutCollector, int processID)
        {
            // Returns null without changing doc or reading checkProperty, so no optimization
            // result is reported for this check point.
            return null;
        }

        /// <summary>
        /// 优化段落格式
        /// </summary>
        private void OptParagraphFormat(string checkpointName, Document doc, FormatInfo curFormatInfoNode, Paragraph par, int processID, bool isTable)
        {

        }

        /// <summary>
        /// 优化字体格式
        /// </summary>
        private void OptFont(string checkpointName, Paragraph fmtPar, Font font, string fonttype, FormatInfo curFormatInfoNode, Document doc, int processID, Run run = null)
        {
        }

        /// <summary>
        /// 优化段落格式
        /// </summary>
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
            // Returns null, so no rule description object is produced for the given
            // curFormatInfoNode.
            return null;
        }
        #endregion
    }
}
