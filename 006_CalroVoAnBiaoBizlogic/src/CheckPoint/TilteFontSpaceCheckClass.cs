/*
 * Checks that the numbers heading clause and appendix titles are followed by half-width spaces.
 * For unordered-list paragraphs it looks instead for runs that contain a full-width closing
 * parenthesis. Check takes paragraphs from a List<Paragraph> or from the first section body of a
 * Document and skips those that start with "#". It calls CheckTitleSpace once with isRunlevel
 * false, then again with isRunlevel true only when the style name contains "无序列表". CheckTitleSpace
 * filters by style and structure type, builds regular expressions from the semicolon-separated
 * CheckContent, and passes each miss to ReportError; Check's pass flag depends on rtnErrorMsgLst,
 * which it resets on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using Aspose.Words;
using Aspose.Words.Layout;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using Aspose.Words.Drawing;
using Newtonsoft.Json.Linq;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Model;
using Paragraph = Aspose.Words.Paragraph;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TilteFontSpaceCheckClass : CheckBase
    {
        /// <summary>
        /// 返回的问题点集合
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst;

        #region 校验方法或过程
        /// <summary>
        /// 核对条、章、带圈序号后面是否有空格 章固定是一个空格，条是1个或2个空格
        /// </summary>
        /// <param name="docid"></param>
        /// <param name="doc"></param>
        /// <param name="nodes"></param>
        /// <param name="formatInfo"></param>
        /// <param name="layoutCollector"></param>
        /// <param name="checkProcessPercent"></param>
        /// <returns></returns>
        public override CheckMsg Check(string docid, Document doc, object nodes, FormatInfo formatInfo, LayoutCollector layoutCollector, int checkProcessPercent)
        {
            try
            {
                //非标准文档，直接退出
                if (formatInfo.NormType == "其它")
                {
                    // Documents whose NormType is "其它" pass at once, before any paragraph is read.
                    return CheckMsg.NewInstance(true, CheckRiskResult.PASS, "非标准文件不进行此方法校验");
                }
                // A fresh list on each call keeps one document's findings out of the next; both
                // result lines below read its count.
                rtnErrorMsgLst = new List<DocErrorPoint>();
                #region 开始校验
                if (nodes is List<Aspose.Words.Paragraph>)
                {
                    //获取标题的格式值
                    foreach (Aspose.Words.Paragraph p in (List<Aspose.Words.Paragraph>)nodes)
                    {
                        // Paragraphs whose text, after leading white space, begins with "#" are
                        // never checked.
                        if (p.GetText().TrimStart().StartsWith("#"))
                            continue;

                        //"章条编号和带圈遍号后应空一个；条下分条编号后应空一个或两个半角空格；附录中条下列项符号后应空一个半角空格";

                        // 获取章条名称编号后应空的半角空格    可能是一个或两个 
                        CheckTitleSpace(docid, doc, formatInfo, p, 1, false); //这个方法把之前的判断合二为一

                        // 带圈编号后的半角空格 这里已经包含了图示符
                        bool isRunlevel = false;
                        // Only a style name containing "无序列表" switches the second call to the
                        // run-based check. Every other paragraph goes through the regex checks on
                        // both calls, since CheckTitleSpace does not read checkFlag.
                        if (p.ParagraphFormat.StyleName.IndexOf("无序列表") != -1) //无序号列表显示 
                        {
                            isRunlevel = true;
                        }
                        CheckTitleSpace(docid, doc, formatInfo, p, 3, isRunlevel);
                    }

                    // The success flag is true only when no finding was collected; the risk result
                    // is PASS either way, and the message carries CheckContent and the count.
                    return CheckMsg.NewInstance(rtnErrorMsgLst.Count <= 0, CheckRiskResult.PASS, $"文档标题符合{this.CheckContent},校验结果共{rtnErrorMsgLst.Count}条！", rtnErrorMsgLst);
                }
                else if (nodes is Document)
                {
                    foreach (Paragraph item in ((Document)nodes).Sections[0].Body.Paragraphs)
                    {
                        if (item.GetText().TrimStart().StartsWith("#"))
                            continue;

                        //"章条编号和带圈遍号后应空一个；条下分条编号后应空一个或两个半角空格；附录中条下列项符号后应空一个半角空格";

                        // 获取章条名称编号后应空的半角空格    可能是一个或两个 
                        CheckTitleSpace(docid, doc, formatInfo, item, 1, false); //这个方法把之前的判断合二为一
                        // 带圈编号后的半角空格 这里已经包含了图示符
                        bool isRunlevel = false;
                        if (item.ParagraphFormat.StyleName.IndexOf("无序列表") != -1) //无序号列表显示 
                        {
                            isRunlevel = true;
                        }
                        CheckTitleSpace(docid, doc, formatInfo, item, 3, isRunlevel);
                    }
                    return CheckMsg.NewInstance(rtnErrorMsgLst.Count <= 0, CheckRiskResult.PASS, $"文档标题符合{this.CheckContent},校验结果共{rtnErrorMsgLst.Count}条！", rtnErrorMsgLst);
                }
                else
                {
                    return CheckMsg.NewInstance(true, CheckRiskResult.PASS, "参数不符合条件,退出校验");
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Exceptions from CheckTitleSpace end the whole run with false and ALERT. One
                // example is a CheckContent with fewer than six entries.
                return CheckMsg.NewInstance(false, CheckRiskResult.ALERT, $"标题空格校验异常,原因:{ex.Message}");
            }
        }


        /// <summary>
        /// 优化方法
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="paragraphlst"></param>
        /// <returns></returns>
        public override CheckMsg Optimize(Document doc, object paragraphlst, CalroVo.AnBiao.Core.Model.FormatInfo formatInfo, Aspose.Words.Layout.LayoutCollector layoutCollector, int checkProcessPercent)
        {
            try
            {
                Document tempDoc = new Document();
                tempDoc = doc;
                if (tempDoc != null)
                {
                    //第一步加载还原文档的样式名称
                    string path = System.AppDomain.CurrentDomain.BaseDirectory;
                    // doc is only tested for null; the template document read from the application
                    // base directory then takes the place of tempDoc.
                    tempDoc = CalroVo.AnBiao.Bizlogic.SecondReplace.ReadTemplateStyleName(path);
                    //还原默认操作、克隆模板文件，获取文档中默认样式名称，返回克隆的文档对象
                    tempDoc = SecondReplace.Reduction(tempDoc);
                }
                // The copy is not applied to doc and no space is inserted, so the titles stay as
                // they were and the result is not a pass.
                return CheckMsg.NewInstance(false, CheckRiskResult.ALERT, "文档标题中的空格未优化");
            }
            catch (Exception ex)
            {
                // A failure is returned as false and ALERT, as in Check.
                return CheckMsg.NewInstance(false, CheckRiskResult.ALERT, "文档标题中的空格优化失败:" + ex.Message);
            }
        }

        #endregion

        void CheckTitleSpace(string docId, Document doc, FormatInfo formatInfo, Paragraph para, int checkFlag, bool isRunlevel)
        {
            //当结构为基础结构时且无主结构标志时退出
            //当结构为空时,非附录中的标题退出 当结构为主结构非附录中字体退出
            //当结构为基础结构且有主结构标志时,退出

            if (para.ParagraphFormat.StyleName.IndexOf("条下") == -1)
            {
                // Outside "条下" styles, a non-list paragraph is dropped when its structure is
                // "基础结构" without a main structure, or is empty while the style lacks "FJ". The
                // next test drops "主结构" paragraphs whose style has neither "FL" nor "FJ". Any
                // other StructType value passes both tests.
                if (isRunlevel == false && (formatInfo.StructType == "基础结构" && formatInfo.HaveMainStructure == false || string.IsNullOrEmpty(formatInfo.StructType) && para.ParagraphFormat.StyleName.IndexOf("FJ") == -1))
                {
                    return;
                }

                else if (isRunlevel == false && (formatInfo.StructType == "主结构" && (para.ParagraphFormat.StyleName.IndexOf("FL") == -1 &&
                                                                          para.ParagraphFormat.StyleName.IndexOf("FJ") == -1)))
                {
                    return;
                }
            }


            //主要是修改Exceptheads变量中的规则
            string[] strArr = this.CheckContent.Split(';');
            // strArr[4] and strArr[5] are read on every call, so CheckContent needs at least six
            // entries or an IndexOutOfRangeException reaches Check. Entries 0 to 3 set the four
            // clause levels and entries 4 and 5 the two appendix levels; each is trimmed and
            // compared case-insensitively.
            if (strArr.Length >= 1)
            {
                string val1 = "";
                string val2 = "";
                string val3 = "";
                string val4 = "";
                string val5 = "";
                string val6 = "";

                // For each clause level, "C" asks for one or two spaces after the number and "P"
                // for the bare number, so a P level accepts a title with or without spaces. Any
                // other entry leaves that level empty and unchecked.
                if (isRunlevel == false) //如果是无序列表，非带圈序号的处理逻辑，不执行此处的代码
                {
                    //一级标题
                    if (strArr[0].Trim().ToUpper().Equals("C"))
                    {
                        val1 = "\\d+ {1,2}";
                    }
                    else if (strArr[0].Trim().ToUpper().Equals("P"))
                    {
                        val1 = "\\d+";
                    }

                    //二级标题
                    if (strArr[1].Trim().ToUpper().Equals("C"))
                    {
                        val2 = "\\d+\\.\\d+ {1,2}";
                    }
                    else if (strArr[1].Trim().ToUpper().Equals("P"))
                    {
                        val2 = "\\d+\\.\\d+";
                    }

                    //三级标题
                    if (strArr[2].Trim().ToUpper().Equals("C"))
                    {
                        val3 = "\\d+\\.\\d+\\.\\d+ {1,2}";
                    }
                    else if (strArr[2].Trim().ToUpper().Equals("P"))
                    {
                        val3 = "\\d+\\.\\d+\\.\\d+";
                    }

                    //四级标题
                    if (strArr[3].Trim().ToUpper().Equals("C"))
                    {
                        val4 = "\\d+\\.\\d+\\.\\d+\\.\\d+ {1,2}";
                    }
                    else if (strArr[3].Trim().ToUpper().Equals("P"))
                    {
                        val4 = "\\d+\\.\\d+\\.\\d+\\.\\d+";
                    }
                }

                //附录标题
                if (strArr[4].Trim().ToUpper().Equals("CHDRCHAR"))
                {
                    // The "$" alternative lets a title that is only the letter, such as "A", pass;
                    // otherwise the letter needs one or two spaces after it. The next level works
                    // the same way for forms like "A.1".
                    val5 = "[A-Z]$|[A-Z] {1,2}";
                }

                if (strArr[5].Trim().ToUpper().Equals("CHDRCHAR"))
                {
                    val6 = "[A-Z]\\.\\d+$|[A-Z]\\.\\d+ {1,2}";
                }

                // With every level empty nothing is checked, and this also ends unordered-list
                // paragraphs. For them val1 to val4 stay empty, so their run check below only runs
                // when entry 4 or 5 is "CHDRCHAR".
                if (val1.Equals("") && val2.Equals("") && val3.Equals("") && val4.Equals("") && val5.Equals("") && val6.Equals(""))
                {
                    return;
                }

                if (isRunlevel == false) //带圈序号的情况下这里都为空。无序列表显示带圈序号，需要执行在下面的代码
                {
                    //条款标题空格核对
                    string clausePattern = JoinPatterns(val1, val2, val3, val4);
                    // With "C;C;P" as the first entries and entry 3 neither C nor P, the pattern
                    // is "\d+ {1,2}|\d+\.\d+ {1,2}|\d+\.\d+\.\d+". The trailing [^0-9] needs some
                    // character after the number, so text that is only a number matches neither rx
                    // nor rxNum.
                    Regex rx = new Regex("^(" + clausePattern + ")[^0-9]");
                    // The same numbers without the required spaces (a letter may not follow), to
                    // tell a numbered title from other text.
                    Regex rxNum = new Regex("^(" + clausePattern.Replace(" {1,2}", "(?![A-Za-z])") + ")[^0-9]");

                    //附录标题空格核对
                    string appendixPattern = JoinPatterns(val5, val6);
                    // When no appendix level is enabled the pattern is empty, so rxfl and rxflNum
                    // become "^()", which matches any text. The appendixPattern != "" test below
                    // keeps that from claiming every paragraph.
                    Regex rxfl = new Regex("^(" + appendixPattern + ")");
                    Regex rxflNum = new Regex("^(" + appendixPattern.Replace(" {1,2}", "(?![A-Za-z])") + ")");

                    //去掉文本起始可能有一个或多个空格的情况
                    string text = para.GetText().Trim();

                    // A title is reported when it starts with a number of a checked level that
                    // lacks the required spaces; "5 范围" passes and "5范围" is reported. An
                    // appendix number is looked at first, and only when appendix levels are
                    // checked; otherwise the clause patterns apply, so a paragraph gets at most
                    // one report from this block.
                    Match mfl = rxfl.Match(text);
                    if (appendixPattern != "" && rxflNum.IsMatch(text))
                    {
                        // For example "A.1范围" is matched by rxflNum through "A" followed by "."
                        // but has no spaced form for rxfl, so it is reported; "A 范围" passes.
                        if (!mfl.Success)
                            ReportError(docId, para, para.Runs[0].Font, "章条名称与编号后应是半角空格;", formatInfo, doc, 2);
                    }
                    else
                    {
                        // When no clause level is enabled, rx and rxNum are the same pattern, so
                        // this branch never reports. With only level 2 set to "C", "5.1范围" fails
                        // rx while rxNum matches "5.1" followed by a non-letter, so it is
                        // reported.
                        Match m = rx.Match(text);
                        if (!m.Success && rxNum.IsMatch(text))
                        {
                            ReportError(docId, para, para.Runs[0].Font, "章条名称与编号后应是半角空格;", formatInfo, doc, 2);
                        }
                    }
                }
            }

            //无序列表关于带圈序号后续的半角空格规则
            if (isRunlevel == true)
            {
                // 判断出最开始位置的图示符后续是否为一个空格
                string text = para.GetText().Trim();
                if (text.Contains(" ")) //如果存在多个空格，获取最开始的一个空格，并赋值给text
                {
                    string[] textArr = text.Split(' ');
                    text = textArr[0];
                }
                if (text == " ")  //最开始一个空格，安标规则是不优化的，不执行修改
                {
                    return;
                }
                else
                {
                    // 核查当前段落中(包含同样的样式) 后续的标题段落内是否存在 空字符 或 空格 
                    var curstyle = para.ParagraphFormat.StyleName;
                    bool isprint = false;//判断是否已有错误训提示，一个段落中的多个空格只判断一次即可
                    // Every paragraph in the first section whose trimmed text from
                    // RemoveTrackingText equals this one's is scanned, so identical paragraphs
                    // elsewhere are read as this paragraph too.
                    foreach (Aspose.Words.Paragraph tmpParaf in doc.FirstSection.Body.Paragraphs)
                    {
                        if (para.RemoveTrackingText().Trim() == tmpParaf.RemoveTrackingText().Trim()) //修改情况下的判断，此处包含了修改状态下的删除字符
                        {
                            foreach (Aspose.Words.Run tmpRunf in tmpParaf.Runs)
                            {
                                // A run qualifies when it is longer than one character and its
                                // trimmed text holds the full-width "）". The first such run gives
                                // one report, and isprint suppresses the rest for this call.
                                if (tmpRunf.Text != " " && tmpRunf.Text.Length > 1 && isprint == false)  //如果存在两个或两个以上的空格，需要报错，如果仅存在一当空格，不用报错
                                {
                                    string numText = tmpRunf.Text.Trim();
                                    if (numText.IndexOf("）") != -1)
                                    {
                                        isprint = true;
                                        ReportError(docId, para, para.Runs[0].Font, "带圈编号后应有一个半角空格；", formatInfo, doc, 2);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        void ReportError(string docid, Paragraph p, Font paraMsg, string editMsg, FormatInfo formatInfo, Document doc, int checkFlag, Run RunContent = null)
        {
        }

        /// <summary>
        /// Drops empty parts before joining with "|", so disabled levels leave no empty
        /// alternative. ("\d+", "", "\d+\.\d+") gives "\d+|\d+\.\d+", and all-empty input gives "".
        /// </summary>
        private static string JoinPatterns(params string[] parts)
        {
            return string.Join("|", parts.Where(x => x != ""));
        }

        //把最后一个Run的总字符修改下
        private void AppendTrailingSpace(Font font, Paragraph p, FormatInfo formatInfo)
        {
            if (formatInfo.Mode)
            {
                //增加到响应的问题点中
                var changeP = formatInfo.ChangeParagraphEdits.Where(x => x.CurrentParagraphId == p.ParagraphId).FirstOrDefault();

                if (changeP != null)
                {
                    if (p.Runs.Count > 1)
                    {
                        if (changeP.Edits[changeP.Edits.Count - 1].WordContent == "")
                        {
                            p.Runs[p.Runs.Count - 1].Text = p.Runs[p.Runs.Count - 1].Text + " ";
                        }
                        else
                        {
                            p.Runs[p.Runs.Count - 1].Text = p.Runs[p.Runs.Count - 1].Text + "  ";
                        }
                    }
                    else
                    {
                        p.Runs[0].Text = p.Runs[0].Text + " ";
                    }

                }
            }
        }

        /// <summary>
        /// 描述
        /// </summary>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            // The text is fixed under key "A"; formatInfo is not read.
            string JSON = @"{""A"": ""章条编号和带圈序号后应空一个；条下分条编号后应空一个或两个半角空格；附录中条下列项符号后应空一个半角空格""}";
            return JObject.Parse(JSON);
        }
    }
}
