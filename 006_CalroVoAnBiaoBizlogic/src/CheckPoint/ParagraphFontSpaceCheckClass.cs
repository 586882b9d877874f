/*
 * Checks the font of each run in the first section's non-TOC paragraphs against the paragraph's
 * expected format, which CommonData.getLangZoneByParaIndex returns. Each mismatch is collected as
 * a DocErrorPoint. Check hands every paragraph to CheckParagraphChars, which walks the run text
 * one character at a time. Depending on the shared CommonData.FEConHead settings, each character
 * leads to CheckCharFont, which checks the run's far-east font, and sometimes also to
 * CheckSpecialCharFont, which checks the font name and size. All three methods add to the instance
 * list rtnErrorMsgLst, which Check summarises at the end.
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
    /// 校验步骤：
    /// 1.先获取当前段落是否是正文段落，之后逐字符逐汉字进行比较
    /// 2.无特定字符之后的格式：比较字体字号是否标准
    /// 3.无特定字符之前的格式：特定字符到段尾范围的格式比较是否标准
    /// 特定字符：《》()（）【】[]· 
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class ParagraphFontSpaceCheckClass : CheckBase
    {
        /// <summary>
        /// This list is never cleared. A second Check on the same instance therefore returns the
        /// earlier findings again and counts them in its total. CheckCharFont also searches this
        /// list to skip a run it has already reported.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();
        /// <summary>
        /// Only the first section's body is scanned, and docConfig, collector and checkType are not
        /// read. The paragraph total in the summary counts every paragraph, including the TOC
        /// paragraphs that are skipped.
        /// </summary>
        public override CheckMsg Check(string fileName, Document doc, object docConfig,FormatInfo langDicList, LayoutCollector collector, int checkType)
        {
            for (int i = 0; i < doc.FirstSection.Body.Paragraphs.Count; i++)
            {
                Paragraph para = doc.FirstSection.Body.Paragraphs[i];
                // Toc1 to Toc9 are treated as one range, so only table-of-contents paragraphs are
                // left out. Every other style, headings included, is checked.
                if (para.ParagraphFormat.StyleIdentifier < StyleIdentifier.Toc1 ||
                    para.ParagraphFormat.StyleIdentifier > StyleIdentifier.Toc9)
                {
                    // The paragraph's index within the first section is passed as crtnum, and
                    // messages show it 1-based.
                    CheckParagraphChars(fileName, doc, langDicList, para, i, false);
                }
            }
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
        /// 段落内的字符遍历核查,是否有特定字符存在，分字符的字体字号
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="doc"></param>
        /// <param name="langDicList"></param>
        /// <param name="para"></param>
        /// <param name="crtnum"></param>
        /// <param name="isTable"></param>
        private void CheckParagraphChars(string fileName, Document doc, FormatInfo langDicList, Paragraph para, int crtnum, bool isTable)
        {
            // Each run is taken whole and then walked character by character. A run with empty
            // text is passed over by the inner loop.
            RunCollection runlist = para.Runs;
            for (int m = 0; m < runlist.Count; m++)
            {
                Run runoff = runlist[m];
                string valText = runoff.Text;
                for (int j = 0; j < valText.Length; j++)
                {
                    // FEConHead is read from shared state on every character, so its HasFE and
                    // Position values decide the routing below for all runs alike.
                    CommonData.CrtFontFEConHead fEConHead = CommonData.FEConHead;
                    Font font = runoff.Font;
                    // The set holds the double quote ((char)34), ASCII and full-width parentheses,
                    // square brackets and book-title marks. When HasFE is false, every character
                    // takes the else branch.
                    if (fEConHead.HasFE && ("[" + ((char)34) + "（(《" + "]" + (char)34 + "》）)").IndexOf(valText.Substring(j, 1)) >= 0)
                    //如果是左侧
                    {
                        // With Position 1, every special character checks the run's font, and a
                        // special character that opens the run also checks its name and size.
                        // Example: for run 《题目》, CheckSpecialCharFont runs at j = 0 only, because
                        // 》 sits at j = 3. With a Position other than 1 or 2, special characters
                        // get no check at all.
                        if (j == 0 && fEConHead.Position == 1)
                        {
                            CheckCharFont(fileName, para, font, valText.Substring(j, 1), langDicList, doc, crtnum, runlist[m]);
                            CheckSpecialCharFont(font, para, langDicList);
                        }
                        if (j != 0 && fEConHead.Position == 1)
                        {
                            CheckCharFont(fileName, para, font, valText.Substring(j, 1), langDicList, doc, crtnum, runlist[m]);
                        }
                        // With Position 2, the name and size check runs only when the special
                        // character is the last one in the run.
                        if (j == valText.Length - 1 && fEConHead.Position == 2) //最后一个字符前的文字格式是否一致
                        {
                            CheckCharFont(fileName, para, font, valText.Substring(j, 1), langDicList, doc, crtnum, runlist[m]);
                            CheckSpecialCharFont(font, para, langDicList);
                        }
                        if (j != valText.Length - 1 && fEConHead.Position == 2) //最后一个字符前的文字格式是否一致
                        {
                            CheckCharFont(fileName, para, font, valText.Substring(j, 1), langDicList, doc, crtnum, runlist[m]);
                        }
                    }
                    else
                    {
                        // Findings are made by run, and CheckCharFont records each run at most
                        // once.
                        CheckCharFont(fileName, para, font, valText.Substring(j, 1), langDicList, doc, crtnum, runlist[m]);
                    }

                }
            }
        }
        /// <summary>
        /// When a run is given, checkchar is replaced by the whole run text. The message,
        /// ErrorOtherValue and the duplicate test then all use the run text rather than the single
        /// character.
        /// </summary>
        private void CheckCharFont(string fileName, Paragraph paraFind, Aspose.Words.Font font, string checkchar, FormatInfo langDicList, Document doc, int crtnum, Run runval = null)
        {
            if (runval != null) checkchar = runval.Text;
            // If there is no format entry for the paragraph, nothing is reported.
            ParagraphFormatInfo Lang_Zone_info = CommonData.getLangZoneByParaIndex(paraFind.Document.FirstSection.Body, paraFind, langDicList);
            if (Lang_Zone_info == null)
            {
                return;
            }
            // This branch is reached only when no run is passed. The finding is anchored on the
            // paragraph's first run and carries the 正文 style's far-east font as its source value.
            if (runval == null)
            {
                DocErrorPoint docErrorPointVo = new DocErrorPoint();
                docErrorPointVo.Document = paraFind.Document;
                docErrorPointVo.Paragraph = paraFind;
                docErrorPointVo.SourceRun = paraFind.Runs[0];
                docErrorPointVo.CheckResult = CalroVo.AnBiao.Core.Model.GlobalContext.CheckResult.ERROR;
                docErrorPointVo.ErrorMsg = i18n("当前段落字体格式设置有问题,显示:{0}-{1}位置的格式错误其余{2}的格式中最多为:{3}", fileName, crtnum + 1, Lang_Zone_info.FormatInfo.ChinaFontName, "ParagraphFontCheck");
                docErrorPointVo.ErrorSourceValue = paraFind.Document.Styles["正文"].Font.NameFarEast;
                docErrorPointVo.DestionationValue = Lang_Zone_info.FormatInfo.ChinaFontName;
                rtnErrorMsgLst.Add(docErrorPointVo);
                return;
            }
            // A run already reported is not reported again.
            if (rtnErrorMsgLst.Any(e => e.SourceRun == runval && checkchar.Equals(e.ErrorOtherValue)))
            {
                return;
            }
            // The trimmed far-east name goes through GetFEAlterCharOfWest together with the zone's
            // LangName. The result must equal ChinaFontName under ordinal, case-sensitive
            // comparison.
            string fontname = runval.Font.NameFarEast.Trim();
            string localFontName = CommonData.GetFEAlterCharOfWest(fontname, Lang_Zone_info.FormatInfo.LangName);
            // ASCII and every other language type are tested by the same comparison against
            // ChinaFontName and record the same fields.
            if (Lang_Zone_info.FormatInfo.LangType == LANGTYPE.ASCII)
            {
                //英文
                if (!Lang_Zone_info.FormatInfo.ChinaFontName.Equals(localFontName))
                {
                    DocErrorPoint docErrorPointVo = new DocErrorPoint();
                    docErrorPointVo.Document = paraFind.Document;
                    docErrorPointVo.Paragraph = paraFind;
                    docErrorPointVo.SourceRun = runval;
                    docErrorPointVo.CheckResult = CalroVo.AnBiao.Core.Model.GlobalContext.CheckResult.ERROR;
                    docErrorPointVo.ErrorMsg = i18n("当前段落文字中字体格式设置有问题,显示:{0}-{1}只有字符{2}的西文格式错误应为:{3}", fileName, crtnum + 1, checkchar, Lang_Zone_info.FormatInfo.ChinaFontName);
                    docErrorPointVo.ErrorSourceValue = runval.Font.NameFarEast;
                    // ErrorOtherValue holds the run text so that the duplicate test above can
                    // recognise this run when a later character of it comes back here.
                    docErrorPointVo.ErrorOtherValue = checkchar;
                    docErrorPointVo.DestionationValue = Lang_Zone_info.FormatInfo.ChinaFontName;
                    rtnErrorMsgLst.Add(docErrorPointVo);
                }
            }
            else
            {
                if (!Lang_Zone_info.FormatInfo.ChinaFontName.Equals(localFontName))
                {
                    DocErrorPoint docErrorPointVo = new DocErrorPoint();
                    docErrorPointVo.Document = paraFind.Document;
                    docErrorPointVo.Paragraph = paraFind;
                    docErrorPointVo.SourceRun = runval;
                    docErrorPointVo.CheckResult = CalroVo.AnBiao.Core.Model.GlobalContext.CheckResult.ERROR;
                    docErrorPointVo.ErrorMsg = i18n("当前段落文字中字体格式设置有问题,显示:{0}-{1}只有字符{2}的西文格式错误应为:{3}", fileName, crtnum + 1, checkchar, Lang_Zone_info.FormatInfo.ChinaFontName);
                    docErrorPointVo.ErrorSourceValue = runval.Font.NameFarEast;
                    docErrorPointVo.ErrorOtherValue = checkchar;
                    docErrorPointVo.DestionationValue = Lang_Zone_info.FormatInfo.ChinaFontName;

                    rtnErrorMsgLst.Add(docErrorPointVo);
                }
            }
        }


        /// <summary>
        /// Reads font.Name and font.Size, not the far-east name, and anchors each finding on the
        /// paragraph's first run with the paragraph's character range. There is no duplicate test,
        /// so several runs in one paragraph can each add a finding.
        /// </summary>
        private void CheckSpecialCharFont(Aspose.Words.Font font, Paragraph paraFind, FormatInfo langDicList)
        {
            Document doc = paraFind.Document;
            string fontname = font.Name;
            double fontsize = font.Size;
            ParagraphFormatInfo Lang_Zone_info = CommonData.getLangZoneByParaIndex(doc.FirstSection.Body, paraFind, langDicList);
            if (Lang_Zone_info == null)
            {
                return;
            }
            // On OTHERASSIC, only the name is compared, against EnglishFontName; the size is not
            // checked on this branch.
            if (Lang_Zone_info.FormatInfo.LangType == LANGTYPE.OTHERASSIC)
            {
                //英文
                if (!fontname.Equals(Lang_Zone_info.FormatInfo.EnglishFontName))
                {
                    DocErrorPoint docErrorPointVo = new DocErrorPoint();
                    docErrorPointVo.Document = paraFind.Document;
                    docErrorPointVo.Paragraph = paraFind;
                    docErrorPointVo.SourceRun = paraFind.Runs[0];
                    docErrorPointVo.CheckResult = CalroVo.AnBiao.Core.Model.GlobalContext.CheckResult.ERROR;
                    docErrorPointVo.ErrorMsg = i18n("当前检查段落文字中字符特定位置非西文字体错误，最多为{0},范围为{1}-{2}", Lang_Zone_info.FormatInfo.EnglishFontName + fontname, paraFind.Range.Start, paraFind.Range.End);
                    docErrorPointVo.ErrorSourceValue = fontname;
                    docErrorPointVo.DestionationValue = Lang_Zone_info.FormatInfo.EnglishFontName;

                    if (!docErrorPointVo.ErrorMsg.Equals(""))
                    {
                        rtnErrorMsgLst.Add(docErrorPointVo);
                    }

                }

            }
            else
            {
                //特定符号
                if (!Lang_Zone_info.FormatInfo.ChinaFontName.Equals(fontname) || fontsize != Lang_Zone_info.FormatInfo.FontSize)
                {
                    DocErrorPoint docErrorPointVo = new DocErrorPoint();
                    docErrorPointVo.Document = paraFind.Document;
                    docErrorPointVo.Paragraph = paraFind;
                    docErrorPointVo.SourceRun = paraFind.Runs[0];
                    docErrorPointVo.CheckResult = CalroVo.AnBiao.Core.Model.GlobalContext.CheckResult.ERROR;
                    // When the name matches and only the size differs, ErrorMsg starts empty and
                    // receives only the size text below. Example: expected 10.5 and actual 12
                    // leave DestionationValue as ChinaFontName followed by 10.5, and
                    // ErrorSourceValue as the font name followed by 12.
                    docErrorPointVo.ErrorMsg = Lang_Zone_info.FormatInfo.ChinaFontName.Equals(fontname) ? "" : i18n("当前检查段落文字中字符特定位置非西文字体错误，最多为{0},范围为{1}-{2}", Lang_Zone_info.FormatInfo.ChinaFontName + fontname, paraFind.Range.Start, paraFind.Range.End);
                    docErrorPointVo.ErrorSourceValue = fontname;
                    docErrorPointVo.DestionationValue = Lang_Zone_info.FormatInfo.ChinaFontName;
                    // A wrong size adds its own text to the message, whether or not the name
                    // differs.
                    if (fontsize != Lang_Zone_info.FormatInfo.FontSize)
                    {
                        // The size comparison is an exact double comparison, so even a tiny
                        // difference such as 10.5 against 10.49 is reported.
                        docErrorPointVo.ErrorMsg += i18n("当前检查段落文字中字符特定位置非西文字号错误，最多为{0},范围为{1}-{2}", Lang_Zone_info.FormatInfo.FontSize, paraFind.Range.Start, paraFind.Range.End);
                        docErrorPointVo.DestionationValue += Lang_Zone_info.FormatInfo.FontSize;
                        docErrorPointVo.ErrorSourceValue += fontsize;
                    }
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
