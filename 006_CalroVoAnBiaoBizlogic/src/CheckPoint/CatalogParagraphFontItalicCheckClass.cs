/*
 * Checks italics in table-of-contents paragraphs against the knowledge-base value, and in Optimize
 * rewrites their paragraph layout and fonts. Check first lets a paragraph inside the catalog area
 * be swapped, through DocHelper.GetTwoRunsBetweenCatalog, for another node with its own format and
 * a set of error-point keys. It then calls JudgeCatalogFont for a single paragraph or for each
 * paragraph of a Toc control. JudgeCatalogFont compares the Italic value as text using
 * CheckUtil.CheckText and passes any style it does not handle. rtnErrorMsgLst is reset per Check
 * and collects the points produced by the swap and by the Toc loop.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using Aspose.Words.Markup;
using Aspose.Words.Tables;
using Newtonsoft.Json;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using static CalroVo.AnBiao.Core.Model.GlobalContext;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 目录段落字体效果
    /// </summary>
    [CheckMethod("Paragraph;StructuredDocumentTag;Doc", "Paragraph;StructuredDocumentTag;Doc")]
    public class CatalogParagraphFontItalicCheckClass : CheckBase
    {
        /// <summary>
        /// Reset at the start of each Check. It is filled from the swapped entry's ErrorPointInfo
        /// keys and from passing Toc paragraphs.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        /// <summary>
        /// Returns CheckText's message when the deciding italic check fails, and a passing message
        /// tagged 目录段落字体效果 in every other case, so it never returns null.
        /// </summary>
        public CheckMsg JudgeCatalogFont(bool isChinese, string ParagraphContent, LayoutCollector collector, FormatInfo knowledgeFormat, Document doc, int InspectionCategoryID, FormatInfo styleFormat, Run run = null, Paragraph paragraph = null)
        {
            // Appending "" turns a null style name into an empty string, so a null style also
            // takes this branch.
            if (run == null && paragraph.ParagraphFormat.StyleName + "" == "")    //目录默认
            {
                // Decides against knowledgeFormat at a fixed range of 0.5, reading the paragraph
                // break font's Italic.
                if (CheckUtil.CheckText(knowledgeFormat.NumberCheckPointLst.KeyNumberLst[0].TagContent.ToString(), false, false, paragraph.ParagraphBreakFont.Italic.ToString(), 0.5, ContentType.TEXT, knowledgeFormat, paragraph, RangeType.PARAGRAPHFORMAT).Result == false)
                {
                    // The returned message is built against styleFormat at XDisPlayRange, not
                    // against knowledgeFormat at 0.5.
                    return new CheckMsg(CheckUtil.CheckText(styleFormat.NumberCheckPointLst.KeyNumberLst[0].TagContent.ToString(), false, false, paragraph.ParagraphBreakFont.Italic.ToString(), CheckUtil.XDisPlayRange, ContentType.TEXT, styleFormat, paragraph, RangeType.PARAGRAPHFORMAT), "目录段落字体效果");
                }
            }
            else if (run != null && (paragraph.ParagraphFormat.StyleName + "" == "TOC1" || paragraph.ParagraphFormat.StyleName + "" == "TOC 1" || paragraph.ParagraphFormat.StyleName + "" == "Toc 1" || paragraph.ParagraphFormat.StyleName + "" == "目录1"))
            {
                // Exact names only. A paragraph without a run falls to the passing branch.
                if (CheckUtil.CheckText(knowledgeFormat.NumberCheckPointLst.KeyNumberLst[0].TagContent.ToString(), false, false, run.Font.Italic.ToString(), CheckUtil.XDisPlayRange, ContentType.TEXT, knowledgeFormat, paragraph, RangeType.FONT).Result == false)
                {
                    // This second, identical CheckText call builds the returned message; the first
                    // call only decides whether to fail.
                    return new CheckMsg(CheckUtil.CheckText(knowledgeFormat.NumberCheckPointLst.KeyNumberLst[0].TagContent.ToString(), false, false, run.Font.Italic.ToString(), CheckUtil.XDisPlayRange, ContentType.TEXT, knowledgeFormat, paragraph, RangeType.FONT), "目录段落字体效果");
                }

            }
            else //非目录默认
            {
                // Both fall-through paths give the same passing message.
                return new CheckMsg(true.ToString(), "目录段落字体效果", "");
            }

            return new CheckMsg(true.ToString(), "目录段落字体效果", "");
        }
        #region 重写方法
        /// <summary>
        /// 检查
        /// </summary>
        /// <param name="parentCheckName">父检查点名称</param>
        /// <param name="document">文档</param>
        /// <param name="item">当前检查对象(包含目录)</param>
        /// <param name="knowledgeFormat">知识库中当前段落的所有格式</param>
        /// <param name="collector">Word中段落的相关信息（字体大小、段落、表格等）</param>
        /// <param name="InspectionCategoryID">检查大类ID</param>
        /// <returns></returns>
        public override CheckMsg Check(string parentCheckName, Document document, object item,
            FormatInfo knowledgeFormat, LayoutCollector collector, int InspectionCategoryID)
        {
            // Reset so that points from an earlier item do not carry over.
            rtnErrorMsgLst = new List<DocErrorPoint>();

            CheckMsg result;

            if ("TagName".Equals(knowledgeFormat.PostfixName))
            {
                return new CheckMsg(null, "标签检查不做处理");
            }

            //更改目录检查机制
            if (item is Paragraph paragraph1 && paragraph1.IsInCatalogArea(parentCheckName))
            {
                // A catalog-area paragraph without DocHelper.CatalogEndMark may be replaced by the
                // node found for the TOC1, Toc 1 or TOC 1 rule. The category passed on is one
                // lower; for example, 5 becomes 4.
                if (!paragraph1.GetText().Contains(DocHelper.CatalogEndMark))
                {
                    KeyValuePair<Node, Dictionary<string, object>> styleCatalogFormat = DocHelper.GetTwoRunsBetweenCatalog("目录->TOC1;目录->Toc 1;目录->TOC 1", paragraph1, document, InspectionCategoryID - 1);
                    // A null key leaves item and knowledgeFormat unchanged.
                    if (styleCatalogFormat.Key != null)
                    {
                        item = styleCatalogFormat.Key;
                        // From here on the check uses the format under FormatInfoKey, with
                        // FormatInfoValue applied through SetChecFormatCodeInfo.
                        knowledgeFormat = (FormatInfo)styleCatalogFormat.Value["FormatInfoKey"];
                        SetChecFormatCodeInfo(knowledgeFormat, (Dictionary<string, object>)styleCatalogFormat.Value["FormatInfoValue"]);
                        // ErrorPointInfo is split on ||; for example, a||b gives two points on the
                        // new item, keyed a and b.
                        foreach (string key in styleCatalogFormat.Value["ErrorPointInfo"].ToString().Split(new[] { "||" }, StringSplitOptions.None))
                        {
                            DocErrorPoint docErrorPoint = new DocErrorPoint(item.ToString(), key);
                            rtnErrorMsgLst.Add(docErrorPoint);
                        }
                    }
                }

            }
            if (item is Paragraph)//如果是段落的格式
            {
                // Judged with the first run and the style format looked up from
                // knowledgeFormat.StyleFormat. If the swap added points, they replace this result
                // at the end.
                result = JudgeCatalogFont(true, ((Paragraph)item).ToString(SaveFormat.Text), collector,
                  knowledgeFormat, document, InspectionCategoryID, (FormatInfo)GetKnowledgeFormatInfo(knowledgeFormat.StyleFormat), (Run)((Paragraph)item).Runs[0], (Paragraph)item);
            }
            else if (item is StructuredDocumentTag)//如果是目录的格式
            {
                StructuredDocumentTag sdt = (StructuredDocumentTag)item;

                if (sdt.SdtType == SdtType.Toc)
                {
                    // Same placeholder as in the indent check: a paragraph with no run outside an
                    // error region reuses the last accepted run of an earlier paragraph.
                    Run newrun = new Run(sdt.Document, "");
                    foreach (Paragraph paragraph in sdt.GetChildNodes(NodeType.Paragraph, true))
                    {
                        foreach (Run run in paragraph.Runs)
                        {
                            if (HasErrorRegion(run))
                            {
                                continue;
                            }
                            newrun = run;
                        }
                        CheckMsg result1 = JudgeCatalogFont(true, paragraph.ToString(SaveFormat.Text), collector,
                           knowledgeFormat, document, InspectionCategoryID, (FormatInfo)GetKnowledgeFormatInfo(knowledgeFormat.StyleFormat), newrun, paragraph);

                        // JudgeCatalogFont never returns null, so Result can be read without a
                        // null test.
                        if (!result1.Result)
                        {
                            return result1;
                        }
                        else if (result1.Result && "目录段落字体效果".Equals(result1.Tag))
                        {
                            DocErrorPoint point = new DocErrorPoint(paragraph);
                            rtnErrorMsgLst.Add(point);
                        }
                    }
                    // Returned once every Toc paragraph has passed.
                    return new CheckMsg(null, "目录段落字体效果");
                }
                else
                {
                    return new CheckMsg(null, "标签检查不做处理");
                }



            }
            else
            {
                throw new Exception(item.GetType() + ",当前检查对象错误,应为Paragraph，StructuredDocumentTag");
            }

            // Points from the catalog swap override the judged result, whether it passed or
            // failed.
            if (rtnErrorMsgLst.Count != 0)
            {
                result = new CheckMsg(null, rtnErrorMsgLst, "目录段落字体效果");
            }

            return result;
        }

        /// <summary>
        /// 优化方法
        /// </summary>
        /// <param name="doc">文档</param>
        /// <param name="item">当前检查对象(包含目录)</param>
        /// <param name="knowledgeFormat">所有的格式知识库</param>
        /// <param name="InspectionCategoryID">检查大类ID</param>
        /// <returns></returns>
        public override CheckMsg Optimize(Document doc, object item, FormatInfo knowledgeFormat, LayoutCollector collector, int InspectionCategoryID)
        {

            if ("TagName".Equals(knowledgeFormat.PostfixName))
            {
                return new CheckMsg(null, "标签检查不做处理");
            }
            if (item is Paragraph)
            {
                var para = (Paragraph)item;
                // Layout is refreshed before the run properties are written. In the Toc loop it is
                // refreshed after each paragraph's SetDocRunPr instead.
                doc.UpdatePageLayout();

                CheckUtil.SetDocRunPr(doc, para, knowledgeFormat);
                // SetContentForamt then overwrites indents, spacing and the first run's font names
                // with fixed values, so these win over anything SetDocRunPr set for the same
                // properties.
                SetContentForamt(para.ParagraphFormat, para.Runs[0]);
            }
            else if (item is StructuredDocumentTag)//如果是目录的格式
            {
                StructuredDocumentTag sdt = (StructuredDocumentTag)item;

                if (sdt.SdtType == SdtType.Toc)
                {
                    foreach (Paragraph paragraph in sdt.GetChildNodes(NodeType.Paragraph, true))
                    {
                        CheckUtil.SetDocRunPr(doc, paragraph, knowledgeFormat);
                        doc.UpdatePageLayout();
                        SetContentForamt(paragraph.ParagraphFormat, paragraph.Runs[0]);
                    }


                    return new CheckMsg(null, item.ToString());
                }
                else
                {
                    return new CheckMsg(null, "标签检查不做处理");
                }


            }
            return new CheckMsg(null, item.ToString());
        }

        private static void SetParagraphIndentsRight(Node para, object value)
        {
            ((Paragraph)para).ParagraphFormat.RightIndent = Convert.ToDouble(value);
        }

        /// <summary>
        /// Values are in points. A null run changes only the paragraph settings.
        /// </summary>
        public static void SetTitleForamt(ParagraphFormat ParaFmt, Run run)
        {
            ParaFmt.LeftIndent = 0;
            ParaFmt.LineSpacing = 28f;
            ParaFmt.SpaceBefore = 0;
            ParaFmt.SpaceAfter = 0;
            if (run != null)
            {
                run.Font.Italic = false;
                run.Font.Bold = false;
                run.Font.Size = 16;
                run.Font.Name = "楷体_GB2312";
                // NameOther becomes Times New Roman only when CheckUtil.HasChinese finds no
                // Chinese in the run text.
                if (!CheckUtil.HasChinese(run.Text))
                {
                    run.Font.NameOther = "Times New Roman";
                }
            }
        }

        /// <summary>
        /// Fixed content layout used by Optimize: right indent 78 points, line spacing 16, 1 point
        /// after, and no left or first-line indent. The run part sets only font names and leaves
        /// italics as they are.
        /// </summary>
        public static void SetContentForamt(ParagraphFormat ParaFmt, Run run)
        {
            ParaFmt.LeftIndent = 0;
            ParaFmt.RightIndent = 78;
            ParaFmt.FirstLineIndent = 0;
            ParaFmt.LineSpacing = 16;
            ParaFmt.SpaceBefore = 0;
            ParaFmt.SpaceAfter = 1f;
            if (run != null)
            {
                run.Font.Name = "楷体_GB2312";
                if (!CheckUtil.HasChinese(run.Text))
                {
                    run.Font.NameOther = "Times New Roman";
                }
            }

        }
        /// <summary>
        /// 报错
        /// </summary>
        /// <param name="knowledgeFormat"></param>
        public override object GetCheckDetail(FormatInfo knowledgeFormat)
        {
            // The detail is the knowledge entry's TagContent.
            return knowledgeFormat.TagContent;
        }
        #endregion
    }
}
