/*
 * Flags, in DOCX documents only, each paragraph whose text is empty after trimming but which
 * carries an outline level above body text and is not a list item. Paragraphs that hold an OLE
 * object, as judged by the HasOleObject document extension, are left out. Each hit becomes an
 * error point placed through SetDocErrorPoint and returned in objArr with CanOptimize set to true.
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
    /// 段落无内容不能设置为`大纲级别1，2，3`
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph")]
    public class ParagraphNullSpaceCheckClass : CheckBase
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
            // Any other format gets null rather than an empty result.
            if (fileType.curFileType != FileType.DOCX)
            {
                return null;
            }

            CheckMsg msg = new CheckMsg();
            List<DocErrorPoint> lstRlt = new List<DocErrorPoint>();
            msg.TipMsg = "检查结果";

            try
            {
                foreach (Node currentNode in doc.GetChildNodes(NodeType.Paragraph, true))
                {
                    // Trimming the plain-text rendering means a paragraph holding only spaces or
                    // the paragraph mark counts as empty.
                    if (string.IsNullOrEmpty(currentNode.ToString(SaveFormat.Text).Trim()))
                    {
                        Paragraph paragraph = currentNode as Paragraph;

                        // OutlineLevel runs Level1 through Level9 before BodyText, so "less than
                        // BodyText" selects heading levels 1 to 9. An empty numbered list item is
                        // not reported even with such a level.
                        if (!paragraph.IsListItem && paragraph.ParagraphFormat.OutlineLevel < OutlineLevel.BodyText)
                        {
                            if (paragraph.HasOleObject(doc))
                            {
                                continue;
                            }

                            DocErrorPoint point = new DocErrorPoint();
                            point.ErrorType = ErrorType.ERRO;
                            point.ErrMsg = "检测到，空大纲内容";
                            point = doc.SetDocErrorPoint(point, currentNode);
                            point.PointLevel = "段落";
                            lstRlt.Add(point);
                        }
                    }
                }

                msg.CanOptimize = true;
                msg.objArr = lstRlt.ToArray();
            }
            catch (Exception ex)
            {
                // After an exception, msg is returned with only TipMsg set, and the points
                // gathered so far are not copied into objArr.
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
