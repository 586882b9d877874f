/*
 * Reports, in DOCX documents only, each paragraph whose trimmed text is empty and whose style name
 * contains "标题 " with a trailing space. Before reporting, it scans the paragraph together with the
 * list that GetParagraphList returns for shapes that count as content. If no such shape is found,
 * the paragraph is reported, unless a FieldStart is its direct child. CanOptimize is left false on
 * the result.
 */
using System;
using System.Collections.Generic;

using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;

using CalroVo.AnBiao.Core.Helper;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 内蒙古_段落无内容不能设置为样式大纲级别
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph")]
    public class ParagraphNullSpaceForNMGCheckClass : CheckBase
    {
        /// <summary>
        /// 判断段落末尾是否包含OLE
        /// </summary>
        /// <param name="paragraph"></param>
        /// <returns></returns>
        private bool HasOleobjects(Paragraph paragraph)
        {
            return true;
        }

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
            if (fileType.curFileType != FileType.DOCX)
            {
                return null;
            }

            CheckMsg msg = new CheckMsg();
            List<DocErrorPoint> lstRlt = new List<DocErrorPoint>();
            msg.TipMsg = "检查结果";

            try
            {
                foreach (Node nodeitem in doc.GetChildNodes(NodeType.Paragraph, true))
                {
                    Paragraph paraitem = nodeitem as Paragraph;

                    // The list is rebuilt from an empty seed on every pass, so candidates never
                    // carry over from one paragraph to the next.
                    List<Paragraph> lstQueitem = this.GetParagraphList(new List<Node>(), nodeitem);

                    // 如果是空段落
                    if (paraitem.GetText().Trim() == "" && paraitem.ParagraphFormat.StyleName.Contains("标题 "))
                    {
                        // 加入容器
                        lstQueitem.Add(paraitem);
                        // This stays false when none of the candidate paragraphs holds a shape at
                        // all, which lets the paragraph go on to be reported.
                        bool haveoleflag = false;

                        foreach (Node queitem in lstQueitem)
                        {
                            Paragraph curpara = queitem as Paragraph;

                            // 判断是否含有图片
                            if (curpara.GetChildNodes(NodeType.Shape, true).Count != 0)
                            {
                                // Only the first shape is tested for WordArt, an OLE object or an
                                // image. If one matches, the search ends at once.
                                Shape shitem = curpara.GetChildNodes(NodeType.Shape, true)[0] as Shape;

                                // 如若包、含Ole对象
                                if (shitem.IsWordArt || shitem.OleFormat != null || shitem.HasImage)
                                {
                                    haveoleflag = true;
                                    break;
                                }

                                var arr = curpara.GetChildNodes(NodeType.Shape, true);

                                // Shapes after the first are tested for OleFormat alone. For
                                // example, a paragraph whose first shape is a plain text box and
                                // whose second is a picture does not set the flag.
                                for (int idx = 1; idx < arr.Count; ++idx)
                                {
                                    Shape tmpShape = arr[idx] as Shape;
                                    if (tmpShape.OleFormat != null)
                                    {
                                        haveoleflag = true;
                                        break;
                                    }
                                }

                                // This ends the outer loop as soon as any candidate paragraph
                                // holds a qualifying shape.
                                if (haveoleflag)
                                    break;
                            }
                        }

                        if (!haveoleflag)
                        {
                            // The paragraph is taken back out of the candidate list before the
                            // field test.
                            lstQueitem.Remove(paraitem);
                            // 段落无内容需要判断是不是fielstart
                            if (paraitem.GetChild(NodeType.FieldStart, 0, false) == null)
                            {
                                // An empty heading whose first child is a field, such as a
                                // field-generated entry, is not reported.
                                DocErrorPoint point = new DocErrorPoint();
                                point.ErrorType = ErrorType.ERRO;
                                point.ErrMsg = "检测到，空大纲内容";
                                point = doc.SetDocErrorPoint(point, nodeitem);
                                point.PointLevel = "段落";
                                lstRlt.Add(point);
                            }
                        }
                    }
                }

                // CanOptimize is false because this check offers no Optimize step.
                msg.CanOptimize = false;
                msg.objArr = lstRlt.ToArray();
            }
            catch (Exception ex)
            {
                // After an exception, objArr stays unset, and the points already collected are not
                // returned.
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
