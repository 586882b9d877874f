/*
 * Reports whether any paragraph lying directly in the first section's body carries a revision. The
 * scan runs from the end of the body and stops at the first hit, whose index becomes the error
 * position. Optimize leaves the document untouched and always reports no revision.
 */
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Util;
using System;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 正文修订检查项
    /// 检查文档首节正文段落中是否存在修订内容
    /// 
    /// 技术要点：
    /// - 使用paragraph.Range.Revisions遍历段落修订
    /// - 只要存在段落级别修订，直接判定为问题
    /// </summary>
    [CheckMethod(runType: "Paragraph", configType: "Paragraph", layoutType: GlobalContext.CheckType.NONE)]
    public class ContentRevisionCheckClass : CheckBase
    {
        /// <summary>
        /// 全文检查方法
        /// 扫描首节正文的段落节点，检查是否存在修订内容
        /// </summary>
        /// <param name="checkItemName">检查项名称</param>
        /// <param name="doc">要检查的Word文档对象</param>
        /// <param name="param">检查参数</param>
        /// <param name="baseConfig">基础配置信息</param>
        /// <param name="layoutCollector">布局收集器</param>
        /// <param name="pageNumber">页码</param>
        /// <returns>检查结果消息，包含是否存在修订内容</returns>
        public override CheckMsg Check(string checkItemName, Document doc, object param, FormatInfo baseConfig, LayoutCollector layoutCollector, int pageNumber)
        {
            DocErrorPoint errorPoint;

            // A document with no first section passes.
            if (doc.FirstSection != null)
            {
                // Runs from last to first, so when several paragraphs have revisions, the last one
                // is reported. i counts all body child nodes, tables included.
                for (int i = doc.FirstSection.Body.ChildNodes.Count - 1; i >= 0; i--)
                {
                    // Tables and other non-paragraph nodes cast to null and are skipped, so
                    // paragraphs inside tables are never inspected.
                    Paragraph paragraph = doc.FirstSection.Body.ChildNodes[i] as Paragraph;
                    if (paragraph != null)
                    {
                        // Entering this loop means the paragraph's range holds at least one
                        // revision; the first one ends the check.
                        foreach (Revision revision in paragraph.Range.Revisions)
                        {
                            errorPoint = new DocErrorPoint()
                            {
                                errorMessage = GlobalContext.Resource("ContentRevisionCheck_ExistRevision"),//"正文中存在修订内容",
                                errorPosition = new DocPosition()
                                {
                                    paragraphIndex = i,
                                    runIndex = 0
                                }
                            };
                            // The detail is this single error point, at run 0 of the paragraph.
                            return new CheckMsg() { checkResult = false, msg = GlobalContext.Resource("ContentRevisionCheckClass_ExistRevisionOnContent"), checkDetail = errorPoint };
                        }
                    }
                }
                
            }

            // 整体检查结果
            return new CheckMsg() { checkResult = true, msg = GlobalContext.Resource("ContentRevisionCheck_NoRevision"), checkDetail = null };

        }
        /// <summary>
        /// No revision is accepted or rejected here; the document stays as it is and success is
        /// returned.
        /// </summary>
        public override CheckMsg Optimize(Document doc, object param, FormatInfo baseConfig, LayoutCollector layoutCollector, int pageNumber)
        {
            return new CheckMsg() { checkResult = true, msg = GlobalContext.Resource("ContentRevisionCheck_NoRevision"), checkDetail = null }; 

        }
     
        /// <summary>
        /// 获取检查参数配置
        /// 返回规则的基本信息，用于UI显示和用户配置
        /// </summary>
        /// <param name="baseConfig">基础配置信息</param>
        /// <returns>包含检查项名称、配置信息和值类型的匿名对象</returns>
        public override object GetCheckDetail(FormatInfo baseConfig)
        {
            // A yes/no item with an empty config value.
            string x =GlobalContext.Resource("ContentRevisionCheck_CheckItemName");//"正文是否存在修订";
            return new
            {
                displayCheckItemName = x,
                checkItemConfigInfo = "",
                checkItemValueType = GlobalContext.CheckItemValueType.YESORNO
            };
        }
    }
}
