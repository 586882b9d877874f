/*
 * Checks, and corrects in the document itself, the indent settings of outline Level1 paragraphs
 * against the configured rule values. Check walks every paragraph node and keeps Level1 paragraphs
 * on pages after surplus that CheckOutlineLevelRules does not exclude. For each rule entry it
 * compares the first-line indent and the character-per-line settings, overwrites mismatching
 * ParagraphFormat values, and records a paragraph message through MessageUtil.
 */
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Core.Utils;
using System;
using System.Collections.Generic;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 论文检测点:  格式检测 » 一级标题缩进
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleIndentLevel1CheckClass : CheckBase
    {

        #region 工具方法

        /// <summary>
        /// 检查
        /// </summary>
        /// <param name="checkType"></param>
        /// <param name="doc"></param>
        /// <param name="pobj"></param>
        /// <param name="fi"></param>
        /// <param name="lc"></param>
        /// <param name="surplus"></param>
        /// <returns></returns>
        public override CheckMsg Check(string checkType, Document doc, object pobj, FormatInfo fi, LayoutCollector lc, int surplus)
        {
            CheckMsg rtnResult = new CheckMsg();

            // Called once before the walk, with a flag that is true for the bsslw and dsslw thesis
            // types.
            OnceAndOnlyOneMsg(doc, (fi.thesisType.Equals(ThesisType.bsslw) || fi.thesisType.Equals(ThesisType.dsslw)), surplus, false, out int startIndex);

            MyTraversingNodes.Traverse(doc, new MyTraversingNodes.TraversingOption(null), (node) =>
            {
                if (node.NodeType != NodeType.Paragraph)
                {
                    return;
                }
                var para = node.GetParentParagraph();
                // The paragraph's own outline level decides the match, and anything other than
                // Level1 is skipped.
                var outlineLevel = para.ParagraphFormat.OutlineLevel;
                if (outlineLevel != OutlineLevel.Level1)
                {
                    return;
                }
                // Headings on pages at or below surplus are neither checked nor changed.
                var n = doc.GetPageByParagraph(para);
                if (n <= surplus)
                {
                    return;
                }

                #region 只要相邻的节点是图 表 不进行检查

                if (CheckOutlineLevelRules(node, null))
                {
                    return;
                }

                #endregion

                // Each rule entry carries the expected first-line indent in msg, and the value is
                // doubled before comparing.
                List<AutomaticMsgBase> collection = fi.GetAutomaticMsgs("ibGMfJ9USyaCwGcpbxCR", "pe4R1g9USyaCwGcpbxCR", "SH6vjR9USyaCwGcpbxCR");
                foreach (var auto in collection)
                {

                    // A first-line indent of zero or less skips this comparison.
                    if (para.ParagraphFormat.FirstLineIndent > 0)
                    {
                        // Both sides are rounded to two decimals. For example, msg "10.5" expects
                        // 21, so an indent of 24 is reported and set to 21, while 21.004 rounds to
                        // 21 and passes. A non-numeric msg makes double.Parse throw.
                        if (Math.Round(para.ParagraphFormat.FirstLineIndent, 2) != Math.Round(double.Parse(auto.msg) * 2, 2))
                        {
                            string exceptionTxt1 = "第'" + n + "'页 大纲级别为'" + ((int)outlineLevel) + "'的标题 首行缩进为(" + Math.Round(para.ParagraphFormat.FirstLineIndent, 2) + ")，应为(" + Math.Round(double.Parse(auto.msg) * 2, 2) + ")";


                            // The document is changed before the message is added, so later checks
                            // on the same document see the corrected indent.
                            para.ParagraphFormat.FirstLineIndent = double.Parse(auto.msg) * 2;
                            MessageUtil.AddParagraphMessage(item2: new KeyValuePair<string, string>(
                                        auto.GetText("4XLjFZ9USyaCwGcpbxCR"),
                                        auto.GetText("m8ni8D9USyaCwGcpbxCR", exceptionTxt2: exceptionTxt1)), auto: auto,
                                        pobj: para, lc: null, checkType: checkType, fi: fi,
                                        cp: null, doc: doc, surplus: surplus);


                        }


                    }

                    // FarEastCharsPerLine is tested first, and CharsPerLine is examined only when
                    // FarEastCharsPerLine is not positive.
                    if (para.ParagraphFormat.FarEastCharsPerLine > 0)
                    {
                        bool? hasChy = para.HasChy();
                        // A null from HasChy returns from the lambda, which also skips any
                        // remaining rule entries for this paragraph.
                        if (hasChy == null)
                        {
                            return;
                        }
                        // When HasChy is false and FarEastCharsPerLine is positive, both per-line
                        // values are set to -1 and LeftIndent to 0 before reporting.
                        if (!(bool)hasChy)
                        {
                            if (para.ParagraphFormat.FarEastCharsPerLine > 0)
                            {
                                string exceptionTxt1 = "第'" + doc.GetPageByParagraph(para) + "'页 大纲级别为'" + ((int)outlineLevel) + "'的标题需要非中文缩进 请在配置文件修改";

                                para.ParagraphFormat.FarEastCharsPerLine = -1;
                                para.ParagraphFormat.CharsPerLine = -1;
                                para.ParagraphFormat.LeftIndent = 0;

                                MessageUtil.AddParagraphMessage(item2: new KeyValuePair<string, string>(
                                            auto.GetText("4XLjFZ9USyaCwGcpbxCR"),
                                            auto.GetText("m8ni8D9USyaCwGcpbxCR", exceptionTxt2: exceptionTxt1)), auto: auto,
                                            pobj: para, lc: null, checkType: checkType, fi: fi,
                                            cp: null, doc: doc, surplus: surplus);

                            }
                        }


                    }
                    else if (para.ParagraphFormat.CharsPerLine > 0)
                    {
                        bool? hasChy = para.HasChy();
                        if (hasChy == null)
                        {
                            return;
                        }
                        // The mirror case: HasChy true with a positive CharsPerLine gets the same
                        // reset and a message.
                        if (hasChy == true)
                        {
                            if (para.ParagraphFormat.CharsPerLine > 0)
                            {
                                string exceptionTxt1 = "第'" + doc.GetPageByParagraph(para) + "'页 大纲级别为'" + ((int)outlineLevel) + "'的标题需要中文缩进 请在配置文件修改";

                                para.ParagraphFormat.CharsPerLine = -1;
                                para.ParagraphFormat.FarEastCharsPerLine = -1;
                                para.ParagraphFormat.LeftIndent = 0;

                                MessageUtil.AddParagraphMessage(item2: new KeyValuePair<string, string>(
                                            auto.GetText("4XLjFZ9USyaCwGcpbxCR"),
                                            auto.GetText("m8ni8D9USyaCwGcpbxCR", exceptionTxt2: exceptionTxt1)), auto: auto,
                                            pobj: para, lc: null, checkType: checkType, fi: fi,
                                            cp: null, doc: doc, surplus: surplus);
                            }
                        }
                    }
                    else
                    {

                        // With neither per-line value positive, LeftCharsWithUnit is set to 0 and
                        // no message is added.
                        para.ParagraphFormat.LeftCharsWithUnit = 0;

                    }

                }





            });


            // ErrorMsg.GetCheckMsg is called with no argument, and the messages for this check are
            // added through MessageUtil during the walk.
            return rtnResult = ErrorMsg.GetCheckMsg();

        }

        #endregion

        #region 对外暴露方法

        /// <summary>
        /// 自动化
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="pobj"></param>
        /// <param name="fi"></param>
        /// <param name="lc"></param>
        /// <param name="surplus"></param>
        /// <returns></returns>
        public override CheckMsg Optimize(Document doc, object pobj, FormatInfo fi, LayoutCollector lc, int surplus)
        {
            return new CheckMsg() { };
        }

        /// <summary>
        /// 获取检查指定信息
        /// </summary>
        /// <param name="fi"></param>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo fi)
        {
            return null;
        }

        #endregion
    }
}
