/*
 * Checks the first-line indent of table-of-contents paragraphs against the knowledge-base value.
 * The target is either a single Paragraph or each paragraph inside a Toc content control. Check
 * chooses the target and calls JudgeCatalogAlignment for each paragraph. That method picks a
 * branch from the paragraph's style name, gates it with CheckUtil.CheckTextBetween, and compares
 * the FirstLineIndent text through CheckUtil.CheckText, using the shared CheckUtil.XRange as the
 * range. rtnErrorMsgLst is reset on every Check, while IndentDic and IndentDicDetail are filled
 * once per instance and then read by JudgeCatalogAlignment and GetCheckDetail. Optimize writes run
 * properties through CheckUtil.SetDocRunPr for the same targets.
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
    public class CatalogParagraphFontFirstLineIndentCheckClass : CheckBase
    {
        /// <summary>
        /// Holds paragraphs of a Toc control whose judged result passed under the 目录段落字体效果 tag. It
        /// is replaced with a new list at the start of each Check, so it only holds points from the
        /// latest call.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        /// <summary>
        /// Holds the single key ParagraphFormat.FirstLineIndent, set to false by whichever of Check
        /// or JudgeCatalogAlignment runs first. Check unboxes it with a bool cast into the
        /// isChinese argument, so storing any other type there makes that cast throw.
        /// </summary>
        public Dictionary<string, object> IndentDic = new Dictionary<string, object>();

        /// <summary>
        /// Holds OtherDetail, the knowledgeFormat.TagContent seen on the first
        /// JudgeCatalogAlignment call. Later calls never overwrite it, and once it has an entry
        /// GetCheckDetail returns this dictionary instead of the current TagContent.
        /// </summary>
        public Dictionary<string, string> IndentDicDetail = new Dictionary<string, string>();

        /// <summary>
        /// Returns CheckText's message when a catalog branch applies and its CheckTextBetween gate
        /// holds. It returns null when a catalog branch applies but the gate fails, and a passing
        /// message tagged 目录段落字体效果 when no branch matches, which includes every style outside the
        /// catalog list. The compared value is ParaFrmt.FirstLineIndent as text.
        /// </summary>
        public CheckMsg JudgeCatalogAlignment(bool isChinese, ParagraphFormat ParaFrmt, string ParagraphContent, LayoutCollector collector, FormatInfo knowledgeFormat, Document doc, int InspectionCategoryID, Run run = null, Paragraph paragraph = null)
        {
            // Extra style names from GlobalContext join the built-in names below, so a style
            // counts as a catalog style if it appears in either list.
            var autolist = CalroVo.AnBiao.Core.Model.GlobalContext.GetAutoCatalogLvStyleNameList();
            var styleunits = new List<string>();
            // Builds names for levels 0 through 9 in six spellings; for example, i = 2 gives Level
            // 2, Index 2, Toc 2, TOC2, 目录2 and 目录 2. The list is rebuilt on every call.
            for (int i = 0; i <= 9; i++)
            {
                styleunits.Add("Level "+i);
                styleunits.Add("Index " + i);
                styleunits.Add("Toc " + i);
                styleunits.Add("TOC" + i);
                styleunits.Add("目录" + i);
                styleunits.Add("目录 " + i);
            }
            styleunits.Add("Index Heading");
            styleunits.Add("Index Heading Char");
            styleunits.Add("TOC Heading");
            foreach (var item in autolist)
            {
                styleunits.Add(item);
            }

            // Added only when absent, because Dictionary.Add throws on a duplicate key.
            if (!IndentDic.ContainsKey("ParagraphFormat.FirstLineIndent"))
            {
                IndentDic.Add("ParagraphFormat.FirstLineIndent", false);
            }

            if (!IndentDicDetail.ContainsKey("OtherDetail"))
            {
                IndentDicDetail.Add("OtherDetail", knowledgeFormat.TagContent);
            }
            
            // The list from DocHelper is read only in the second branch's condition, which needs
            // an entry whose Script equals run.Font.NameOther.
            var anzLst = DocHelper.GetAllParagraphOwnerRunAttr(run);

            // A justified paragraph with text and no run is gated by the 2.正文第 label on the
            // paragraph rather than on a run.
            if (run == null && ParaFrmt.Alignment == ParagraphAlignment.Justify && ParagraphContent != "") //目录默认
            {
                if (CheckUtil.CheckTextBetween("2.正文第", 0.5, ParagraphContent, ContentType.TEXT, 0, -1, paragraph, knowledgeFormat, RangeType.PARAGRAPHFORMAT))
                {
                    // An XRange of -1 is treated as unset and replaced with XDisPlayRange before
                    // CheckText uses it as the range. Every branch below repeats the same
                    // fallback.
                    if (CheckUtil.XRange == -1)
                    {
                        CheckUtil.XRange = CheckUtil.XDisPlayRange;
                    }
                    // Only the first entry of KeyNumberLst is read, so an empty list throws here.
                    return new CheckMsg(CheckUtil.CheckText(knowledgeFormat.NumberCheckPointLst.KeyNumberLst[0].TagContent.ToString(), false, false, ParaFrmt.FirstLineIndent.ToString(), CheckUtil.XRange, ContentType.TEXT, knowledgeFormat, paragraph, RangeType.PARAGRAPHFORMAT), "目录段落字体效果");
                }
            }
            else if (styleunits.Contains(ParaFrmt.StyleName) && ParaFrmt.StyleName != "目录2" && ParaFrmt.StyleName != "目录3" && ParaFrmt.StyleName != "目录4" && anzLst.Exists(a => a.Script == run.Font.NameOther))
            {
                // This branch dereferences run.Font, so it needs a run. 目录2 to 目录4 paragraphs
                // skip it and are judged under their own level labels below.
                if (CheckUtil.CheckTextBetween("Toc1", 0.5, ParagraphContent, ContentType.TEXT, 0, -1, run, knowledgeFormat, RangeType.FONT))
                {
                    if (CheckUtil.XRange == -1)
                    {
                        CheckUtil.XRange = CheckUtil.XDisPlayRange;
                    }
                    return new CheckMsg(CheckUtil.CheckText(knowledgeFormat.NumberCheckPointLst.KeyNumberLst[0].TagContent.ToString(), false, false, ParaFrmt.FirstLineIndent.ToString(), CheckUtil.XRange, ContentType.TEXT, knowledgeFormat, paragraph, RangeType.PARAGRAPHFORMAT), "目录段落字体效果");
                }
            }
            else if (styleunits.Contains(ParaFrmt.StyleName) && ParaFrmt.StyleName == "目录1")
            {
                // 目录1 reaches this branch only when the branch above did not take it, for example
                // when no attribute Script matches the run's NameOther.
                if (CheckUtil.CheckTextBetween("Toc1", 0.5, ParagraphContent, ContentType.TEXT, 0, -1, run, knowledgeFormat, RangeType.FONT))
                {
                    if (CheckUtil.XRange == -1)
                    {
                        CheckUtil.XRange = CheckUtil.XDisPlayRange;
                    }
                    return new CheckMsg(CheckUtil.CheckText(knowledgeFormat.NumberCheckPointLst.KeyNumberLst[0].TagContent.ToString(), false, false, ParaFrmt.FirstLineIndent.ToString(), CheckUtil.XRange, ContentType.TEXT, knowledgeFormat, paragraph, RangeType.PARAGRAPHFORMAT), "目录段落字体效果");
                }
            }
            else if (styleunits.Contains(ParaFrmt.StyleName) && (ParaFrmt.StyleName == "目录2"))
            {
                // 目录2, 目录3 and 目录4 use the labels Toc2, Toc3 and Toc4; otherwise their bodies
                // match the 目录1 branch.
                if (CheckUtil.CheckTextBetween("Toc2", 0.5, ParagraphContent, ContentType.TEXT, 0, -1, run, knowledgeFormat, RangeType.FONT))
                {
                    if (CheckUtil.XRange == -1)
                    {
                        CheckUtil.XRange = CheckUtil.XDisPlayRange;
                    }
                    return new CheckMsg(CheckUtil.CheckText(knowledgeFormat.NumberCheckPointLst.KeyNumberLst[0].TagContent.ToString(), false, false, ParaFrmt.FirstLineIndent.ToString(), CheckUtil.XRange, ContentType.TEXT, knowledgeFormat, paragraph, RangeType.PARAGRAPHFORMAT), "目录段落字体效果");
                }
            }
            else if (styleunits.Contains(ParaFrmt.StyleName) && (ParaFrmt.StyleName == "目录3"))
            {
                if (CheckUtil.CheckTextBetween("Toc3", 0.5, ParagraphContent, ContentType.TEXT, 0, -1, run, knowledgeFormat, RangeType.FONT))
                {
                    if (CheckUtil.XRange == -1)
                    {
                        CheckUtil.XRange = CheckUtil.XDisPlayRange;
                    }
                    return new CheckMsg(CheckUtil.CheckText(knowledgeFormat.NumberCheckPointLst.KeyNumberLst[0].TagContent.ToString(), false, false, ParaFrmt.FirstLineIndent.ToString(), CheckUtil.XRange, ContentType.TEXT, knowledgeFormat, paragraph, RangeType.PARAGRAPHFORMAT), "目录段落字体效果");
                }
            }
            else if (styleunits.Contains(ParaFrmt.StyleName) && (ParaFrmt.StyleName == "目录4"))
            {
                if (CheckUtil.CheckTextBetween("Toc4", 0.5, ParagraphContent, ContentType.TEXT, 0, -1, run, knowledgeFormat, RangeType.FONT))
                {
                    if (CheckUtil.XRange == -1)
                    {
                        CheckUtil.XRange = CheckUtil.XDisPlayRange;
                    }
                    return new CheckMsg(CheckUtil.CheckText(knowledgeFormat.NumberCheckPointLst.KeyNumberLst[0].TagContent.ToString(), false, false, ParaFrmt.FirstLineIndent.ToString(), CheckUtil.XRange, ContentType.TEXT, knowledgeFormat, paragraph, RangeType.PARAGRAPHFORMAT), "目录段落字体效果");
                }
            }
            else //非目录默认
            {
                // Any paragraph that no branch above claims passes.
                return new CheckMsg(true.ToString(), "目录段落字体效果", "");
            }
            // Null means a catalog branch applied but its CheckTextBetween gate was false; Check
            // skips such paragraphs.
            return null;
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
            // Reset per call so that points from an earlier item do not leak into this result.
            rtnErrorMsgLst = new List<DocErrorPoint>();

            // Tests Count rather than the key, so any existing entry skips the seeding. This works
            // while the dictionary holds only this key.
            if (IndentDic.Count == 0)
            {
                IndentDic.Add("ParagraphFormat.FirstLineIndent", false);
            }

            CheckMsg result;

            // Tag-name knowledge entries return at once with a null result.
            if ("TagName".Equals(knowledgeFormat.PostfixName))
            {
                return new CheckMsg(null, "标签检查不做处理");
            }
            if (item is Paragraph)//如果是段落的格式
            {

                // A plain paragraph is judged with its first run, and the judged result is
                // returned unless rtnErrorMsgLst has entries.
                result = JudgeCatalogAlignment((bool)IndentDic["ParagraphFormat.FirstLineIndent"], ((Paragraph)item).ParagraphFormat, ((Paragraph)item).ToString(SaveFormat.Text), collector,
                  knowledgeFormat, document, InspectionCategoryID, (Run)((Paragraph)item).Runs[0], (Paragraph)item);
            }
            else if (item is StructuredDocumentTag)//如果是目录的格式
            {
                StructuredDocumentTag sdt = (StructuredDocumentTag)item;

                if (sdt.SdtType == SdtType.Toc)
                {
                    // The placeholder run is used when no run lies outside an error region. newrun
                    // is not reset between paragraphs, so such a paragraph reuses the last
                    // accepted run of an earlier paragraph.
                    Run newrun = new Run(sdt.Document, "");
                    foreach (Paragraph paragraph in sdt.GetChildNodes(NodeType.Paragraph, true))
                    {
                        // After this loop newrun holds the last run not inside an error region.
                        foreach (Run run in paragraph.Runs)
                        {
                            if (HasErrorRegion(run))
                            {
                                continue;
                            }
                            newrun = run;
                        }
                        CheckMsg result1 = JudgeCatalogAlignment((bool)IndentDic["ParagraphFormat.FirstLineIndent"], paragraph.ParagraphFormat, paragraph.ToString(SaveFormat.Text), collector,
                           knowledgeFormat, document, InspectionCategoryID, newrun, paragraph);

                        // Null from the judge means the gate did not hold, so the paragraph is
                        // neither failed nor recorded.
                        if (result1 == null)
                        {
                            continue;
                        }
                        // The first failing paragraph ends the whole scan and its message is
                        // returned.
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
                    // Result for the whole Toc once every paragraph has passed or been skipped.
                    return new CheckMsg(null, "目录段落字体效果");
                }
                else
                {
                    // Content controls of other types are not checked.
                    return new CheckMsg(null, "标签检查不做处理");
                }



            }
            else
            {
                // Any other node type makes the check throw.
                throw new Exception(item.GetType() + ",当前检查对象错误,应为Paragraph，StructuredDocumentTag");
            }

            if (rtnErrorMsgLst.Count != 0)
            {
                return new CheckMsg(null, rtnErrorMsgLst, "目录段落字体效果");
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
                // Run properties come from knowledgeFormat through CheckUtil.SetDocRunPr; nothing
                // here sets FirstLineIndent directly.
                CheckUtil.SetDocRunPr(doc, para, knowledgeFormat);
            }
            else if (item is StructuredDocumentTag)//如果是目录的格式
            {
                StructuredDocumentTag sdt = (StructuredDocumentTag)item;

                if (sdt.SdtType == SdtType.Toc)
                {
                    // GetChildNodes is called with deep set to true, so nested paragraphs of the
                    // Toc are included.
                    foreach (Paragraph paragraph in sdt.GetChildNodes(NodeType.Paragraph, true))
                    {
                        CheckUtil.SetDocRunPr(doc, paragraph, knowledgeFormat);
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

        /// <summary>
        /// 报错
        /// </summary>
        /// <param name="knowledgeFormat"></param>
        public override object GetCheckDetail(FormatInfo knowledgeFormat)
        {
            // Empty until JudgeCatalogAlignment has run on this instance; after that the first
            // OtherDetail seen is returned.
            if (IndentDicDetail.Count == 0)
            {
                return knowledgeFormat.TagContent;
            }
            else
            {
                return IndentDicDetail;
            }
        }
        #endregion
    }
}
