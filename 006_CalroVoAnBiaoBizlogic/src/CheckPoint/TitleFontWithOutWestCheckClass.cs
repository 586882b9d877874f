/*
 * Checks heading paragraphs for underlined text and for runs whose FarEastName differs from the
 * Chinese font set for their outline level, adding a message through MessageUtil for each
 * mismatch. Check builds (style name, outline level) pairs for levels 1 to 9. It then walks every
 * paragraph on pages after surplus and keeps those whose style and own outline level match one
 * pair and whose level has an entry in fi.fontInfo. For each run of a kept paragraph it calls
 * CheckTitleUnderline and CheckTitleFontName. rtnErrorMsgLst is rebuilt on every Check call and
 * reduced to distinct items before it becomes the returned CheckMsg.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Core.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 论文检测点:  格式检测 » 标题字体（下划线、中文字体）
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleFontWithOutWestCheckClass : CheckBase
    {

        /// <summary>
        /// Error points for a single Check call. The list is replaced on entry and again after
        /// de-duplication, so it reflects only the latest call on this instance.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst;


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
            // A fresh list keeps points from a previous Check on this instance out of the new
            // result.
            rtnErrorMsgLst = new List<DocErrorPoint>();


            // ① 获取多级标题的样式
            List<KeyValuePair<string, OutlineLevel>> outlineLevelTitleStyleNameLst = new List<KeyValuePair<string, OutlineLevel>>();
            // Loop value 1..9 is cast as outlineLevel - 1, so 1 maps to OutlineLevel.Level1 (enum
            // value 0) and 9 to Level9 (value 8).
            for (int outlineLevel = 1; outlineLevel <= 9; outlineLevel++)
            {
                string styleName = ThToDocClientUtil.GetStyleNameOrName(doc, (OutlineLevel)(outlineLevel - 1));

                // The base helper is called with exceptionBodyTextStyleNameBool true and
                // exceptionIndentLevelStyleNameBool false. The pairs it returns are appended
                // without a duplicate check.
                List<KeyValuePair<string, OutlineLevel>> outlineLevelTitleStyleNameTempLst = GetOutlineLevelMoreTitleStyleNameLst(doc, exceptionBodyTextStyleNameBool: true, exceptionIndentLevelStyleNameBool: false, (OutlineLevel)(outlineLevel - 1));

                outlineLevelTitleStyleNameLst? .AddRange(outlineLevelTitleStyleNameTempLst);

                if (string.IsNullOrEmpty(styleName))
                {
                    continue;
                }
                // Pairing the style name with its level lets a style count as a heading only at
                // the level it was resolved for. KeyValuePair equality compares both key and
                // value, so Contains keeps the same pair from being added twice.
                var xxx = new KeyValuePair<string, OutlineLevel>(styleName, (OutlineLevel)(outlineLevel - 1));
                if (!outlineLevelTitleStyleNameLst.Contains(xxx))
                {
                    outlineLevelTitleStyleNameLst.Add(xxx);
                }
            }

            // Runs once before the walk, with a flag that is true only for the bsslw and dsslw
            // thesis types.
            OnceAndOnlyOneMsg(doc, (fi.thesisType.Equals(ThesisType.bsslw) || fi.thesisType.Equals(ThesisType.dsslw)), surplus, false, out int startIndex);

            // Each node passes through these tests in order: paragraph type, font rules present,
            // page after surplus, CheckOutlineLevelRules, style/level pair, then level font entry.
            // A failing test returns and the walk continues with the next node.
            MyTraversingNodes.Traverse(doc, new MyTraversingNodes.TraversingOption(null), (node) =>
            {
                if (node.NodeType != NodeType.Paragraph)
                {
                    return;
                }
                var para = node.GetParentParagraph();



                // A null or empty fi.fontInfo returns for every paragraph, so neither per-run
                // check ever runs.
                var allFontInfo = fi.fontInfo;
                if (allFontInfo == null || !allFontInfo.Any())
                {
                    return;
                }

                // With surplus 2, paragraphs on pages 1 and 2 are ignored and checking starts on
                // page 3.
                var n = doc.GetPageByParagraph(para);
                if (n <= surplus)
                {
                    return;
                }


                #region 只要相邻的节点是图 表 不进行检查

                // A true result from CheckOutlineLevelRules ends processing of this node.
                if (CheckOutlineLevelRules(node, null))
                {
                    return;
                }

                #endregion


                if (string.IsNullOrEmpty(para.ParagraphFormat.StyleName))
                {
                    return;
                }

                // A paragraph passes only when a single pair matches both its style name and its
                // own outline level. For example, if Heading 2 is registered only for Level2 and a
                // paragraph in that style has its outline level set to Level3, it is skipped
                // unless another pair covers Level3.
                if (!outlineLevelTitleStyleNameLst.Any(c => c.Key == para.ParagraphFormat.StyleName
                && c.Value == para.ParagraphFormat.OutlineLevel))
                {
                    return;
                }

                var outlineLevel = para.ParagraphFormat.OutlineLevel;

                // The font rule is chosen by the paragraph's outline level. A null result means
                // fi.fontInfo has nothing for that level, and the paragraph is dropped.
                var levelTitleFontInfo = MyXmlUtil.LevelFontForeach(outlineLevel, allFontInfo);

                if (levelTitleFontInfo == null)
                {
                    return;
                }

                // Both checks run once for each run returned by ReportLayoutUtil.GetRuns.
                var runs = ReportLayoutUtil.GetRuns(para);
                foreach (var run in runs)
                {
                    if (run == null)
                    {
                        return;
                    }

                    // With runLevel false, the underline check reads its own level list and scans
                    // the whole document, finding paragraphs through its own walk.
                    CheckTitleUnderline(checkType, doc, fi, para, surplus, runLevel: false);


                    // The level rule's ChineseFontName is compared with the run's FarEastName, so
                    // the Latin-text font name is not examined in this class.
                    CheckTitleFontName(checkType, para, run.Font, levelTitleFontInfo.ChineseFontName, fi, doc, surplus);
                }

            });


            // Duplicates are removed using DocErrorPoint equality before ErrorMsg.GetCheckMsg
            // builds the CheckMsg that is returned.
            rtnErrorMsgLst = rtnErrorMsgLst.Distinct().ToList();

            return rtnResult = ErrorMsg.GetCheckMsg(rtnErrorMsgLst);

        }


        /// <summary>
        /// 检查下划线
        /// </summary>
        /// <param name="checkType"></param>
        /// <param name="doc"></param>
        /// <param name="fi"></param>
        /// <param name="paragraph"></param>
        /// <param name="surplus"></param>
        /// <param name="runLevel"></param>
        private void CheckTitleUnderline(string checkType, Document doc, FormatInfo fi, Paragraph paragraph, int surplus, bool runLevel)
        {
            // Each rule entry returned for these fixed keys triggers one full pass below.
            List<AutomaticMsgBase> collection = fi.GetAutomaticMsgs("N6sWj2aPQ_Pd6danU3Tl", "MR9yW0aP1_g7QeGglgQa", "8JxYRF9USyaCwGcpbxCR", "Rule", "检查所有行");



            foreach (var auto in collection)
            {

                // true2 becomes true only when msg reads as a boolean true (case-insensitive, e.g.
                // "TRUE"); otherwise it stays false.
                bool.TryParse(auto.msg, out var true2);

                if (runLevel)
                {
                    var box = LineNumUtil.GetRunBox(paragraph);

                    LineNumUtil.Line line = null;

                    List<LineNumUtil.Line> lis = LineNumUtil.GetLines(box, doc, block: false);

                    if (lis != null && lis.Count > 0)
                    {
                        line = lis.FirstOrDefault(c => c.lineStart == paragraph.Range.Start);
                    }

                    Font font = null;
                    Run run = null;


                    if (line == null)
                    {
                        continue;
                    }
                    line.LoadRuns();
                    foreach (var item in line.lineRuns)
                    {
                        if (item is Run _run)
                        {
                            font = _run.Font;
                            run = _run;
                            break;
                        }
                    }
                    if (font != null)
                    {
                        if (true2)
                        {
                            if (font.Underline != Underline.None && font.Underline != Underline.DotsHeavy)
                            {
                                MessageUtil.AddFontMessage(item2: new KeyValuePair<string, string>(
                                    auto.GetText("4XLjFZ9USyaCwGcpbxCR"),
                                    auto.GetText("644zXM9USyaCwGcpbxCR")), auto: auto,
                                    pobj: paragraph, lc: null, checkType: checkType, fi: fi,
                                    cp: null, doc: doc, surplus: surplus
                                    , font: font, run: run, line: line);
                            }
                        }
                        else
                        {
                            if (font.Underline != Underline.None)
                            {
                                string txt1 = "'行 '" + line.lineStart + "'，第 '" + paragraph.Range.Start + "'~'" + (paragraph.Range.Start + run.Text.Length) + "'个字符'";
                                string txt2 = "'行'" + line.lineStart + "'，第 '" + paragraph.Range.Start + "'~'" + (paragraph.Range.Start + run.Text.Length) + "'个字符 的字体被设置为没有下划线'";
                                MessageUtil.AddFontMessage(item2: new KeyValuePair<string, string>(
                                    auto.GetText("4XLjFZ9USyaCwGcpbxCR", exceptionTxt1: txt1),
                                    auto.GetText("644zXM9USyaCwGcpbxCR", exceptionTxt2: txt2)), auto: auto,
                                    pobj: paragraph, lc: null, checkType: checkType, fi: fi,
                                    cp: null, doc: doc, surplus: surplus
                                    , font: font, run: run, line: line);
                            }
                        }

                    }
                }
                else
                {
                    // The rule text is also split on ';' and ',' into level numbers. For example,
                    // "2,3" gives the set {"2","3"}.
                    string[] split = auto.msg.Split(new char[] { ';', ',' });
                    HashSet<string> enterOutLineLevelItems = new HashSet<string>();

                    // 遍历解析出来的字符串
                    foreach (string splitItem in split)
                    {
                        // Pieces must parse as integers from 1 to 9. Anything else, such as "0",
                        // "10", "a" or the empty piece produced by ",,", throws out of this
                        // method.
                        if (int.TryParse(splitItem.Trim(), out int ol))
                        {
                            if (ol < 1 || ol > 9)
                            {
                                throw new Exception("配置文档不是多级标题");
                            }
                            // Saved trimmed, as text, because the membership test below compares
                            // strings. Repeated levels collapse in the HashSet.
                            enterOutLineLevelItems.Add(splitItem.Trim());
                        }
                        else
                        {
                            throw new Exception("不是数据：" + splitItem);
                        }
                    }

                    if (enterOutLineLevelItems.Count == 0)
                    {
                        return;
                    }
                    // This inner walk visits every node of the document, separately from Check's
                    // walk.
                    MyTraversingNodes.Traverse(doc, new MyTraversingNodes.TraversingOption(null), (node) =>
                    {
                        if (node.NodeType != NodeType.Paragraph)
                        {
                            return;
                        }
                        var para = node.GetParentParagraph();
                        if (para == null)
                        {
                            return;
                        }

                        // Paragraphs on pages numbered at or below surplus are not examined.
                        int page = doc.GetPageByParagraph(para);
                        if (page <= surplus)
                        {
                            return;
                        }

                        // Turns the Aspose level into the rule's 1-based form. Level2 (1) becomes
                        // "2", and BodyText (9) becomes "10", which the set can never contain.
                        if (!enterOutLineLevelItems.Contains(((int)para.ParagraphFormat.OutlineLevel + 1).ToString()))
                        {
                            return;
                        }
                        // Paragraphs for which HasUnderLineFont is false are dropped before layout
                        // lines are computed.
                        if (!para.HasUnderLineFont())
                        {
                            return;
                        }




                        {
                            // The paragraph's layout box is divided into lines, and each line's
                            // runs are loaded before checking.
                            var box = LineNumUtil.GetParagraphBox(para);

                            List<LineNumUtil.Line> lineList = LineNumUtil.GetLines(box, doc);
                            foreach (var line in lineList)
                            {
                                line.LoadRuns();

                                // Tracks the last Font examined in the current line and starts as
                                // null for each line.
                                Font font = null;
                                //针对节点判断
                                foreach (var run_node in line.lineRuns)
                                {
                                    if (!(run_node is Run run))
                                    {
                                        continue;
                                    }
                                    // A run whose Font is null, or equal (==) to the previous one,
                                    // is passed over, so one Font shared by neighbouring runs is
                                    // reported once per line.
                                    if (run.Font == null || font == run.Font)
                                    {
                                        continue;
                                    }
                                    font = run.Font;
                                    // When true2 is set, a DotsHeavy underline is tolerated, and
                                    // every other style except None yields a message without
                                    // position text.
                                    if (true2)
                                    {
                                        if (font.Underline != Underline.None && font.Underline != Underline.DotsHeavy)
                                        {
                                            MessageUtil.AddFontMessage(item2: new KeyValuePair<string, string>(
                                                auto.GetText("4XLjFZ9USyaCwGcpbxCR"),
                                                auto.GetText("644zXM9USyaCwGcpbxCR")), auto: auto,
                                                pobj: para, lc: null, checkType: checkType, fi: fi,
                                                cp: null, doc: doc, surplus: surplus
                                                , font: font, run: run, line: line);
                                        }
                                    }
                                    else
                                    {
                                        // When true2 is not set, any underline style except None
                                        // yields a message that includes the line start and a
                                        // character span.
                                        if (font.Underline != Underline.None)
                                        {
                                            // The span is Range.Start through Range.Start plus the
                                            // run's text length. For example, Start 40 with a
                                            // 5-character run gives 40~45.
                                            string txt1 = "'行 '" + line.lineStart + "'，第 '" + para.Range.Start + "'~'" + (para.Range.Start + run.Text.Length) + "'个字符'";
                                            string txt2 = "'行'" + line.lineStart + "'，第 '" + para.Range.Start + "'~'" + (para.Range.Start + run.Text.Length) + "'个字符 的字体被设置为没有下划线'";


                                            MessageUtil.AddFontMessage(item2: new KeyValuePair<string, string>(
                                                auto.GetText("4XLjFZ9USyaCwGcpbxCR", exceptionTxt1: txt1),
                                                auto.GetText("644zXM9USyaCwGcpbxCR", exceptionTxt2: txt2)), auto: auto,
                                                pobj: para, lc: null, checkType: checkType, fi: fi,
                                                cp: null, doc: doc, surplus: surplus
                                                , font: font, run: run, line: line);

                                        }
                                    }

                                }

                            }
                        }

                    });

                }

            }
        }



        /// <summary>
        /// 检查标题使用的中文字体
        /// </summary>
        /// <param name="checkType"></param>
        /// <param name="paragraph"></param>
        /// <param name="font"></param>
        /// <param name="msg"></param>
        /// <param name="fi"></param>
        /// <param name="doc"></param>
        /// <param name="surplus"></param>
        /// <param name="run"></param>
        private void CheckTitleFontName(string checkType, Paragraph paragraph, Font font, string msg, FormatInfo fi, Document doc, int surplus, Run run = null)
        {
            // Entries are fetched with surplus as an extra key, and each entry produces its own
            // message on a mismatch.
            List<AutomaticMsgBase> collection = fi.GetAutomaticMsgs("WHJRuy9USyaCwGcpbxCR", surplus.ToString());
            foreach (var auto in collection)
            {
                // Null becomes "" so that Trim is safe to call, and a blank expected name skips
                // every entry.
                if (string.IsNullOrEmpty(msg))
                {
                    msg = "";
                }

                if (msg.Trim() == "")
                {
                    continue;
                }

                // FarEastName is compared exactly and case-sensitively. With 宋体 expected, a run
                // whose FarEastName is 黑体 is reported along with its page number.
                if (font.FarEastName != msg)
                {
                    // A null FarEastName is written as 空. The page is found from the paragraph,
                    // not from the run.
                    string exceptionTxt4 = "第'" + doc.GetPageByParagraph(paragraph) + "'页 字体(" + (font.FarEastName ?? "空") +
                              ")不匹配，应为中文'" + msg + "'";


                    MessageUtil.AddParagraphMessage(item2: new KeyValuePair<string, string>(
                        auto.GetText("4XLjFZ9USyaCwGcpbxCR"),
                        auto.GetText("m8ni8D9USyaCwGcpbxCR", exceptionTxt4: exceptionTxt4)), auto: auto,
                        pobj: paragraph, lc: null, checkType: checkType, fi: fi,
                        cp: null, doc: doc, surplus: surplus);

                }

            }

        }

        /// <summary>
        /// 查找段落大纲级别对应的字体信息
        /// </summary>
        /// <param name="font"></param>
        /// <param name="para"></param>
        /// <param name="fi"></param>
        private void LoadTitleFontInfo(Font font, Paragraph para, FormatInfo fi)
        {
            if (font == null)
            {
                return;
            }
            var fontList = fi.fontInfo;

            if (fontList == null || !fontList.Any())
            {
                return;
            }

            if (para == null)
            {
                return;
            }

            MyXmlUtil.LevelFontForeach(para.ParagraphFormat.OutlineLevel, fontList);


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
