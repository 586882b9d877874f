/*
 * Reports underlines in the first section's paragraphs. Check passes every paragraph, TOC styles
 * included, to CheckParagraphUnderline, which walks each run's characters. Bracket, quote and
 * underscore characters go, depending on CommonData.FEConHead, to CheckCharUnderline and sometimes
 * also to CheckSpecialCharUnderline. CheckCharUnderline flags a run whose underline is not None.
 * CheckSpecialCharUnderline compares the run's underline with the paragraph's expected format. All
 * other characters only trigger the comma rule. Findings collect in the instance list
 * rtnErrorMsgLst, which Check summarises.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Logic;
using CalroVo.AnBiao.Core.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using static CalroVo.AnBiao.Core.Model.GlobalContext;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 00004 不能存在无特定字符前的下划线,不能存在无特定字符的下划线
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class ParagraphFontUnderCheckClass : CheckBase
    {
        /// <summary>
        /// This list is never cleared, so findings from earlier Check calls on the same instance
        /// stay in the result and in the count.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();
        /// <summary>
        /// Unlike the font checks, no style filter is applied here; the inner braces only group the
        /// call. docConfig, collector and checkType are not read.
        /// </summary>
        public override CheckMsg Check(string fileName, Document doc, object docConfig, FormatInfo langDicList, LayoutCollector collector, int checkType)
        {
            for (int i = 0; i < doc.FirstSection.Body.Paragraphs.Count; i++)
            {
                Paragraph para = doc.FirstSection.Body.Paragraphs[i];
                {
                    CheckParagraphUnderline(fileName, doc, langDicList, para, i, false);
                }
            }
            // The paragraph total is the full count of first-section paragraphs, while the error
            // total includes everything left in the list.
            return CheckMsg.createCheckMsg(rtnErrorMsgLst, new Dictionary<string, int>(), i18n("文档共需检查{0}个段落，共找到{1}个错误", doc.FirstSection.Body.Paragraphs.Count, rtnErrorMsgLst.Count));
        }

        /// <summary>
        /// No automatic correction is made for this check.
        /// </summary>
        public override CheckMsg Optimize(Document doc, object docConfig, FormatInfo langDicList, LayoutCollector collector, int crtnum)
        {
            return null;
        }
        /// <summary>
        /// 段落下划线实现核查
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="doc"></param>
        /// <param name="langDicList"></param>
        /// <param name="para"></param>
        /// <param name="crtnum"></param>
        /// <param name="isTable"></param>
        private void CheckParagraphUnderline(string fileName, Document doc, FormatInfo langDicList, Paragraph para, int crtnum, bool isTable)
        {
            // Each run's text is walked one character at a time; a run with empty text adds
            // nothing.
            RunCollection runlist = para.Runs;
            for (int m = 0; m < runlist.Count; m++)
            {
                Run runoff = runlist[m];
                string valText = runoff.Text;
                // The flag is reset for each run, so every run that contains a comma can add its
                // own finding, but at most one.
                bool commaReported = false;
                for (int j = 0; j < valText.Length; j++)
                {
                    // HasFE and Position come from shared state, so they route all runs alike.
                    // When HasFE is false, only the comma rule applies.
                    CommonData.CrtFontFEConHead fEConHead = CommonData.FEConHead;
                    Font font = runoff.Font;
                    // The set holds the double quote ((char)34), book-title marks, ASCII and
                    // full-width parentheses, square brackets and the underscore. Example: in run
                    // a_b the underscore is special, while a and b fall through to the comma rule.
                    if (fEConHead.HasFE && (((char)34) + "《(（[" + "_"+ "]" + ((char)34) + "》)）").IndexOf(valText.Substring(j, 1)) >= 0)
                    {
                        // With Position 1, every special character checks its run, and one that
                        // opens the run also checks the paragraph-level underline. Position 2 does
                        // the same paragraph-level check only for a character that closes the run.
                        // Any other Position skips special characters.
                        if (j == 0 && fEConHead.Position == 1)
                        {
                            CheckCharUnderline(fileName, para, font, valText.Substring(j, 1), langDicList, doc, crtnum, runlist[m]);
                            CheckSpecialCharUnderline(font, para, langDicList);
                        }
                        if (j != 0 && fEConHead.Position == 1)
                        {
                            CheckCharUnderline(fileName, para, font, valText.Substring(j, 1), langDicList, doc, crtnum, runlist[m]);
                        }
                        if (j == valText.Length - 1 && fEConHead.Position == 2) //最后一个字符前的文字格式是否一致
                        {
                            CheckCharUnderline(fileName, para, font, valText.Substring(j, 1), langDicList, doc, crtnum, runlist[m]);
                            CheckSpecialCharUnderline(font, para, langDicList);
                        }
                        if (j != valText.Length - 1 && fEConHead.Position == 2) //最后一个字符前的文字格式是否一致
                        {
                            CheckCharUnderline(fileName, para, font, valText.Substring(j, 1), langDicList, doc, crtnum, runlist[m]);
                        }
                    }
                    else
                    {
                        //测试需求中此处是多于1个文字就没有_，改成多余逗号
                        if (valText.IndexOf(",") >= 0 && !commaReported)
                        {
                            // The test looks at the whole run text, so a run that contains an
                            // ASCII comma adds one finding, anchored on the paragraph's first run.
                            // The result depends on the comma only. The run's underline is merely
                            // recorded.
                            commaReported = true;
                            DocErrorPoint docErrorPointVo = new DocErrorPoint();
                            docErrorPointVo.Document = doc;
                            docErrorPointVo.Paragraph = para;
                            docErrorPointVo.SourceRun = para.Runs[0];
                            docErrorPointVo.CheckResult = CalroVo.AnBiao.Core.Model.GlobalContext.CheckResult.ERROR;
                            docErrorPointVo.ErrorMsg = i18n("当前检查文字中存在下划线错误");
                            docErrorPointVo.ErrorSourceValue = font.Underline.ToString();
                            docErrorPointVo.DestionationValue = CalroVo.AnBiao.Core.Model.GlobalContext.UnderlineToString(CalroVo.AnBiao.Core.Model.GlobalContext.Underline.NONE);
                            rtnErrorMsgLst.Add(docErrorPointVo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When a run is given, checkchar becomes the whole run text. There is no duplicate test
        /// here, so with Position 1 a run holding three special characters and an underline adds
        /// three findings.
        /// </summary>
        private void CheckCharUnderline(string fileName, Paragraph paraFind, Aspose.Words.Font font, string checkchar, FormatInfo langDicList, Document doc, int crtnum, Run runval = null)
        {
            if (runval != null) checkchar = runval.Text;
            // If there is no format entry for the paragraph, nothing is reported.
            ParagraphFormatInfo Lang_Zone_info = CommonData.getLangZoneByParaIndex(doc.FirstSection.Body, paraFind, langDicList);
            if (Lang_Zone_info == null)
            {
                return;
            }
            // This branch is reached only when no run is passed. The finding is anchored on the
            // paragraph's first run and has an empty source value.
            if (runval == null)
            {
                DocErrorPoint docErrorPointVo = new DocErrorPoint();
                docErrorPointVo.Document = doc;
                docErrorPointVo.Paragraph = paraFind;
                docErrorPointVo.SourceRun = paraFind.Runs[0];
                docErrorPointVo.CheckResult = CalroVo.AnBiao.Core.Model.GlobalContext.CheckResult.ERROR;
                docErrorPointVo.ErrorMsg = i18n("当前下划线格式设置有问题,显示:{0}-{1}位置的格式错误其余下划线应为不存在", fileName, crtnum + 1);
                docErrorPointVo.ErrorSourceValue = "";
                docErrorPointVo.DestionationValue = CalroVo.AnBiao.Core.Model.GlobalContext.UnderlineToString(CalroVo.AnBiao.Core.Model.GlobalContext.Underline.NONE);
                rtnErrorMsgLst.Add(docErrorPointVo);
                return;
            }
            Aspose.Words.Underline rununderline = runval.Font.Underline;
            // Any underline style other than Aspose's None counts as an error, whatever the
            // expected format says. The expected underline is only copied into DestionationValue.
            if (rununderline != Aspose.Words.Underline.None)
            {
                //下划线不为0(无)时则有错误
                DocErrorPoint docErrorPointVo = new DocErrorPoint();
                docErrorPointVo.Document = doc;
                docErrorPointVo.Paragraph = paraFind;
                docErrorPointVo.SourceRun = runval;
                docErrorPointVo.CheckResult = CalroVo.AnBiao.Core.Model.GlobalContext.CheckResult.ERROR;
                docErrorPointVo.ErrorMsg = i18n("当前段落文字中下划线格式设置有问题,显示:{0}-{1}只有字符{2}的下划线不为0", fileName, crtnum + 1, checkchar);
                docErrorPointVo.ErrorOtherValue = checkchar;
                docErrorPointVo.DestionationValue = Lang_Zone_info.FormatInfo.Underline.ToString();
                rtnErrorMsgLst.Add(docErrorPointVo);
            }
        }


        /// <summary>
        /// Reads the underline from the font passed in, which the callers take from the current
        /// run. Any finding is anchored on the paragraph's first run and uses the paragraph's
        /// character range.
        /// </summary>
        private void CheckSpecialCharUnderline(Aspose.Words.Font font, Paragraph paraFind, FormatInfo langDicList)
        {
            Document doc = paraFind.Document;
            Aspose.Words.Underline fontunder = font.Underline;
            ParagraphFormatInfo Lang_Zone_info = CommonData.getLangZoneByParaIndex(doc.FirstSection.Body, paraFind, langDicList);
            if (Lang_Zone_info == null)
            {
                return;
            }
            if (Lang_Zone_info.FormatInfo.LangType == LANGTYPE.OTHERASSIC)
            {
                //下划线三分支已经核查过了，在OTHERASSIC下不需要重复核查了
            }
            else
            {
                //英文
                if (!Lang_Zone_info.FormatInfo.Underline.Equals(fontunder))
                {
                    // Every language type except OTHERASSIC compares FormatInfo.Underline with the
                    // run's underline through Equals. Both values are stored as strings so that
                    // the expected and actual styles can be shown side by side.
                    DocErrorPoint docErrorPointVo = new DocErrorPoint();
                    docErrorPointVo.Document = doc;
                    docErrorPointVo.Paragraph = paraFind;
                    docErrorPointVo.SourceRun = paraFind.Runs[0];
                    docErrorPointVo.CheckResult = CalroVo.AnBiao.Core.Model.GlobalContext.CheckResult.ERROR;
                    docErrorPointVo.ErrorMsg = i18n("当前检查段落文字中下划线非西文字体错误，范围为{0}-{1}", paraFind.Range.Start, paraFind.Range.End);
                    docErrorPointVo.ErrorSourceValue = font.Underline.ToString();
                    docErrorPointVo.DestionationValue = Lang_Zone_info.FormatInfo.Underline.ToString();
                    rtnErrorMsgLst.Add(docErrorPointVo);
                }
            }
        }

        /// <summary>
        /// No detail object is provided for this check.
        /// </summary>
        public override object GetCheckDetail(FormatInfo ruleVo)
        {
            return null;
        }
    }
}
