/*
 * Checks heading paragraphs for underlined text and for runs whose Font.Name differs from the
 * English font set for their outline level, adding a message through MessageUtil for each
 * mismatch. Check first collects the style names tied to outline levels 1 to 9. It then walks
 * every paragraph on pages after surplus and keeps those whose style is in that list and whose
 * level has an entry in fi.fontInfo. For each run of a kept paragraph it calls CheckTitleUnderline
 * and CheckTitleFontName. The rtnErrorMsgLst field is rebuilt on every Check call and
 * de-duplicated before it becomes the returned CheckMsg.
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
    /// 论文检测点:  格式检测 » 标题字体（下划线、英文字体）
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleFontUnderCheckClass : CheckBase
    {

        /// <summary>
        /// Error points for one Check call. Check assigns a new list on entry and assigns its
        /// distinct items again at the end, so the contents always belong to the most recent call
        /// on this instance.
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
            // Reset here so points from an earlier Check on the same instance do not carry into
            // this result.
            rtnErrorMsgLst = new List<DocErrorPoint>();


            // ① 获取多级标题的样式
            List<string> outlineLevelTitleStyleNameLst = new List<string>();
            // The loop index runs 1..9 and is shifted down by one in the cast because Aspose's
            // OutlineLevel enum starts at Level1 = 0. For example, outlineLevel 3 becomes
            // OutlineLevel.Level3 (value 2), and BodyText is never requested.
            for (int outlineLevel = 1; outlineLevel <= 9; outlineLevel++)
            {
                string styleName = ThToDocClientUtil.GetStyleNameOrName(doc, (OutlineLevel)(outlineLevel - 1));

                // Extra style names for the same level come from the base helper and are appended
                // as they are, so the list can hold the same name more than once. Only the single
                // name from GetStyleNameOrName is added behind a Contains guard.
                List<string> outlineLevelTitleStyleNameTempLst = GetOutlineLevelMoreTitleStyleNameLst(doc, false,(OutlineLevel)(outlineLevel - 1));

                outlineLevelTitleStyleNameLst? .AddRange(outlineLevelTitleStyleNameTempLst);

                // A null or empty name means no style was resolved for this level, but the names
                // appended above for that level are still kept.
                if (string.IsNullOrEmpty(styleName))
                {
                    continue;
                }
                if (!outlineLevelTitleStyleNameLst.Contains(styleName))
                {
                    outlineLevelTitleStyleNameLst.Add(styleName);
                }
            }

            // Called once before the walk, with a flag that is true only for the bsslw and dsslw
            // thesis types.
            OnceAndOnlyOneMsg(doc, (fi.thesisType.Equals(ThesisType.bsslw) || fi.thesisType.Equals(ThesisType.dsslw)), surplus, false, out int startIndex);

            // The lambda applies its filters in a fixed order: node type, presence of font rules,
            // page number, CheckOutlineLevelRules, style membership, then level font entry. Any
            // failed test returns from the lambda, and the walk moves on to the next node.
            MyTraversingNodes.Traverse(doc, new MyTraversingNodes.TraversingOption(null), (node) =>
            {
                if (node.NodeType != NodeType.Paragraph)
                {
                    return;
                }
                var para = node.GetParentParagraph();
                


                // fi.fontInfo is the same for every node. A null or empty list makes every
                // paragraph return here, so no underline or font-name check runs from this walk.
                var allFontInfo = fi.fontInfo;
                if (allFontInfo == null || !allFontInfo.Any())
                {
                    return;
                }

                // Pages numbered at or below surplus are skipped. With surplus 3, a heading on
                // page 3 is ignored and one on page 4 is checked.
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


                if (string.IsNullOrEmpty(para.ParagraphFormat.StyleName))
                {
                    return;
                }

                // Only paragraphs whose style name exactly matches one of the collected heading
                // style names continue, using case-sensitive List.Contains.
                if (!outlineLevelTitleStyleNameLst.Contains(para.ParagraphFormat.StyleName))
                {
                    return;
                }

                // The paragraph's own outline level picks the font rule. When LevelFontForeach
                // finds no entry in fi.fontInfo for that level it returns null, and the paragraph
                // is dropped.
                var outlineLevel = para.ParagraphFormat.OutlineLevel;

                var levelTitleFontInfo = MyXmlUtil.LevelFontForeach(outlineLevel, allFontInfo);

                if (levelTitleFontInfo == null)
                {
                    return;
                }

                // Both checks run once per run, and the run's Font is what CheckTitleFontName
                // compares.
                var runs = ReportLayoutUtil.GetRuns(para);
                foreach (var run in runs)
                {
                    if (run == null)
                    {
                        return;
                    }

                    // runLevel false selects the branch that parses a configured list of levels
                    // and walks the whole document on its own, taking its paragraphs from that
                    // walk rather than from the paragraph argument.
                    CheckTitleUnderline(checkType, doc, fi, para, surplus, runLevel: false);

                    // The level rule's EnglishFontName is the expected value. A null or blank one
                    // makes CheckTitleFontName report nothing for this run.
                    CheckTitleFontName(checkType, para, run.Font, levelTitleFontInfo.EnglishFontName, fi, doc, surplus);
                }

            });


            // Distinct depends on DocErrorPoint's equality, and ErrorMsg.GetCheckMsg builds the
            // returned CheckMsg from the reduced list.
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
            // Rule entries for this check are fetched with fixed keys. Each entry drives one pass
            // of the loop below, so two entries mean two full passes.
            List<AutomaticMsgBase> collection = fi.GetAutomaticMsgs("N6sWj2aPQ_Pd6danU3Tl", "MR9yW0aP1_g7QeGglgQa", "8JxYRF9USyaCwGcpbxCR", "Rule", "检查所有行");



            foreach (var auto in collection)
            {

                // bool.TryParse is case-insensitive and sets true2 only for text such as true or
                // True. Any other text, including a list of levels, leaves it false.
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

                    // The same msg is read as outline levels separated by ';' or ','. For example,
                    // "1; 2,3" splits into "1", " 2" and "3", which become {"1","2","3"} after
                    // trimming.
                    string[] split = auto.msg.Split(new char[] { ';', ',' });
                    HashSet<string> enterOutLineLevelItems = new HashSet<string>();

                    // 遍历解析出来的字符串
                    foreach (string splitItem in split)
                    {
                        string trimmedItem = splitItem.Trim();
                        // Every piece must be an integer from 1 to 9. An out-of-range number, or
                        // any non-numeric piece (including the empty piece left by a trailing
                        // separator such as "1;"), throws out of this method.
                        if (int.TryParse(trimmedItem, out int ol))
                        {
                            if (ol < 1 || ol > 9)
                            {
                                throw new Exception("配置文档不是多级标题");
                            }
                            // Levels are stored as trimmed text because the lookup below compares
                            // strings, and the HashSet absorbs repeats such as "2,2".
                            enterOutLineLevelItems.Add(splitItem.Trim());
                        }
                        else
                        {
                            throw new Exception("不是数据：" + trimmedItem);
                        }
                    }

                    if (enterOutLineLevelItems.Count == 0)
                    {
                        return;
                    }
                    // This separate walk covers every node in the document and reports underlined
                    // runs in paragraphs whose level is in the set.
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

                        // Uses the same page cut-off as Check: paragraphs on pages up to surplus
                        // are skipped.
                        int page = doc.GetPageByParagraph(para);
                        if (page <= surplus)
                        {
                            return;
                        }

                        // Converts the Aspose level to the 1-based text used in the rule. Level1
                        // (0) becomes "1" and Level9 (8) becomes "9". BodyText (9) becomes "10",
                        // which is never in the set, so body paragraphs never pass.
                        if (!enterOutLineLevelItems.Contains(((int)para.ParagraphFormat.OutlineLevel + 1).ToString()))
                        {
                            return;
                        }
                        // HasUnderLineFont gates the paragraph before any layout lines are built
                        // for it.
                        if (!para.HasUnderLineFont())
                        {
                            return;
                        }




                        {
                            // The paragraph's layout box is split into rendered lines, and each
                            // line's runs are loaded, so positions in messages refer to a line.
                            var box = LineNumUtil.GetParagraphBox(para);

                            List<LineNumUtil.Line> lineList = LineNumUtil.GetLines(box, doc);
                            foreach (var line in lineList)
                            {
                                line.LoadRuns();

                                // font holds the last Font checked in this line. It is reset for
                                // each line, so the first text run of every line is examined.
                                Font font = null;
                                //针对节点判断
                                foreach (var run_node in line.lineRuns)
                                {
                                    if (!(run_node is Run run))
                                    {
                                        continue;
                                    }
                                    // Runs with no Font, or whose Font equals (==) the one just
                                    // checked, are skipped. Consecutive runs sharing one Font
                                    // therefore give one report per line.
                                    if (run.Font == null || font == run.Font)
                                    {
                                        continue;
                                    }
                                    font = run.Font;
                                    if (true2)
                                    {
                                        // With true2 set, a DotsHeavy underline is accepted; any
                                        // other underline style except None is reported, with no
                                        // position text.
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
                                        // Without true2, any underline style except None is
                                        // reported, and the message carries the line start and a
                                        // character span.
                                        if (font.Underline != Underline.None)
                                        {
                                            // The span runs from para.Range.Start to Start plus
                                            // this run's text length. For example, Start 120 and
                                            // an 8-character run give 120~128.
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
        /// 检查标题使用的英文字体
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
            // Rule entries are looked up with surplus as a second key, and each entry adds its own
            // message on a mismatch, so two entries report the same run twice.
            List<AutomaticMsgBase> collection = fi.GetAutomaticMsgs("WHJRuy9USyaCwGcpbxCR", surplus.ToString());
            foreach (var auto in collection)
            {
                // A null expected name becomes an empty string so that Trim cannot throw. A blank
                // expected name then skips the comparison for every entry.
                if (string.IsNullOrEmpty(msg))
                {
                    msg = "";
                }

                if (msg.Trim() == "")
                {
                    continue;
                }


                // The comparison against the run's Font.Name is exact and case-sensitive. With
                // "Times New Roman" expected, a run in Arial is reported, and so is one in "times
                // new roman".
                if (font.Name != msg)
                {
                    // A null Font.Name appears as 空 in the text. The page number is taken for the
                    // whole paragraph, not for the run.
                    string exceptionTxt4 = "第'" + doc.GetPageByParagraph(paragraph) + "'页 字体(" + (font.Name ?? "空") +
                              ")不匹配，应为英文'" + msg + "'";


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
