/*
 * Checks and repairs paragraphs that have "page break before" turned on, skipping paragraphs whose
 * text is empty after trimming. Check and Optimize walk the same paragraphs with the same filter.
 * Check only records error points, while Optimize records each point and then turns
 * PageBreakBefore off on that paragraph. Unlike the empty-heading checks, there is no file-type
 * filter, so every format is processed.
 */
using System;
using System.Collections.Generic;

using Aspose.Words;
using Aspose.Words.Layout;

using CalroVo.AnBiao.Core.Helper;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 段落_段前分页
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph")]
    public class ParagraphPageBreakBeforeCheckClass : CheckBase
    {
        /// <summary>
        /// 视图检查
        /// </summary>
        /// <param name="docName">文档名</param>
        /// <param name="doc">文档对象</param>
        /// <param name="param">扩展参数</param>
        /// <param name="fileType">文档格式信息</param>
        /// <param name="collector">文档布局快照</param>
        /// <returns></returns>
        public override CheckMsg Check(string docName, Document doc, dynamic param, FormatInfo fileType, LayoutCollector collector, int FMID)
        {
            CheckMsg msg = new CheckMsg();
            List<DocErrorPoint> lstRlt = new List<DocErrorPoint>();
            msg.TipMsg = "检查结果";

            try
            {
                foreach (Node currentNode in doc.GetChildNodes(NodeType.Paragraph, true))
                {
                    // GetText includes the paragraph-end character, and Trim strips it. A bare
                    // empty paragraph therefore yields "" and is skipped, even when it carries a
                    // page break before it.
                    if (currentNode.GetText().Trim() == "")
                    {
                        continue;
                    }

                    if ((currentNode as Paragraph).ParagraphFormat.PageBreakBefore)
                    {
                        DocErrorPoint point = new DocErrorPoint();
                        point.ErrorType = ErrorType.ERRO;
                        point.ErrMsg = "检测到，段落设置段前分页";
                        point = doc.SetDocErrorPoint(point, currentNode);
                        point.PointLevel = "段落";
                        lstRlt.Add(point);
                    }
                }

                // CanOptimize being true tells the caller that Optimize can clear these settings.
                msg.CanOptimize = true;
                msg.objArr = lstRlt.ToArray();
            }
            catch (Exception ex)
            {
                // After an exception, msg is returned without objArr.
                LogHelper.Error("格式检测出错", ex);
            }

            return msg;
        }

        /// <summary>
        /// 优化检测点
        /// </summary>
        /// <param name="doc">文档对象</param>
        /// <param name="param">扩展参数</param>
        /// <param name="fileType">文档类型参数</param>
        /// <param name="collector">文档布局快照</param>
        /// <returns></returns>
        public override CheckMsg Optimize(Document doc, dynamic param, FormatInfo fileType, LayoutCollector collector, int FMID)
        {
            CheckMsg msg = new CheckMsg();
            List<DocErrorPoint> lstRlt = new List<DocErrorPoint>();
            msg.TipMsg = "优化详情:";

            try
            {
                foreach (Node currentNode in doc.GetChildNodes(NodeType.Paragraph, true))
                {
                    // This keeps the same filter as Check, so the paragraphs changed are exactly
                    // the ones Check reports.
                    if (currentNode.GetText().Trim() == "")
                    {
                        continue;
                    }

                    if ((currentNode as Paragraph).ParagraphFormat.PageBreakBefore)
                    {
                        DocErrorPoint point = new DocErrorPoint();
                        point.ErrorType = ErrorType.ERRO;
                        point.ErrMsg = "检测到，段落设置段前分页";
                        point = doc.SetDocErrorPoint(point, currentNode);
                        point.PointLevel = "段落";
                        // The point is placed while the paragraph still has its page break, and
                        // the setting is cleared only on the following line.
                        lstRlt.Add(point);
                        (currentNode as Paragraph).ParagraphFormat.PageBreakBefore = false;
                    }
                }

                // Both CanOptimize and TipMsg are overwritten below. The result ends with
                // CanOptimize false and TipMsg "优化完成", and "优化详情:" survives only if an exception
                // occurs first.
                msg.CanOptimize = true;
                msg.objArr = lstRlt.ToArray();
                msg.TipMsg = "优化完成";
                msg.CanOptimize = false;
            }
            catch (Exception ex)
            {
                // Paragraphs already changed before an exception keep PageBreakBefore false, but
                // no points are returned for them.
                LogHelper.Error("格式检测出错", ex);
            }

            return msg;
        }

        /// <summary>
        /// 获取视图详细
        /// </summary>
        /// <param name="fileType">文档类型参数</param>
        /// <returns>返回视图错误详细</returns>
        public override object GetCheckDetail(FormatInfo fileType)
        {
            return null;
        }
    }
}
