/*
 * Checks the far-east font of runs in the first section's non-TOC paragraphs against each
 * paragraph's expected format, with at most one finding per run. Check hands each paragraph to
 * CheckParagraphChars. That method scans a run's characters only until it reaches one that
 * triggers a check, passes the run to CheckCharFont, and moves on to the next run. CheckCharFont
 * maps the run's far-east font through CommonData.GetFEAlterCharOfWest and compares the result
 * with ChinaFontName. Findings collect in the instance list rtnErrorMsgLst, which Check
 * summarises.
 */
using Aspose.Words;
using Aspose.Words.Drawing;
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
    ///校验步骤：
    ///1.先获取当前段落是否是正文段落，之后逐字符逐汉字进行比较
    ///2.无特定字符之前的格式：比较字体字号是否标准
    ///3.无特定字符之后的格式：特定字符到段尾范围的格式比较是否标准
    ///特定字符：《》()（）【】[]·
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class ParagraphFontWithOutWestCheckClass : CheckBase
    {
        /// <summary>
        /// This list is never cleared, so calling Check twice on one instance repeats earlier
        /// findings in the result and in its count.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();
        /// <summary>
        /// Only the first section is scanned; docConfig, collector and checkType are not read.
        /// </summary>
        public override CheckMsg Check(string fileName, Document doc, object docConfig, FormatInfo langDicList,
            LayoutCollector collector, int checkType)
        {
            for (int i = 0; i < doc.FirstSection.Body.Paragraphs.Count; i++)
            {
                Paragraph para = doc.FirstSection.Body.Paragraphs[i];
                // Paragraphs styled Toc1 through Toc9 are skipped; all other styles are checked.
                if (para.ParagraphFormat.StyleIdentifier < StyleIdentifier.Toc1 ||
                    para.ParagraphFormat.StyleIdentifier > StyleIdentifier.Toc9)
                {
                    CheckParagraphChars(fileName, doc, langDicList, para, i, false);
                }
            }
            // The paragraph total includes the skipped TOC paragraphs.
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
            RunCollection runlist = para.Runs;
            for (int m = 0; m < runlist.Count; m++)
            {
                Run runoff = runlist[m];
                string valText = runoff.Text;
                // CheckCharFont reports by run, not by character, so the run is checked once at
                // its first checked character.
                for (int j = 0; j < valText.Length; j++)
                {
                    // FEConHead is shared state. When HasFE is false, no character counts as
                    // special, so every run is checked at its first character.
                    CommonData.CrtFontFEConHead fEConHead = CommonData.FEConHead;
                    Font font = runoff.Font;
                    // The set holds the double quote ((char)34), ASCII and full-width parentheses,
                    // square brackets and book-title marks.
                    if (fEConHead.HasFE && ("[" + ((char)34) + "《(（" +
                        "]" + ((char)34) + "》)）").IndexOf(valText.Substring(j, 1)) >= 0)
                    {
                        // A special character triggers the check only at the start of the run
                        // under Position 1, or at its end under Position 2. Elsewhere it is passed
                        // over and the scan continues. Example: with Position 2 and run 《书》, 《 at
                        // j = 0 is passed over, and the check fires at 书 at j = 1. A run made only
                        // of special characters is never checked when Position is neither 1 nor 2.
                        if (j == 0 && fEConHead.Position == 1)
                        {
                            CheckCharFont(fileName, para, font, valText.Substring(j, 1), langDicList, doc, crtnum, runlist[m]);
                            break;
                        }
                        if (j == valText.Length - 1 && fEConHead.Position == 2)
                        {
                            CheckCharFont(fileName, para, font, valText.Substring(j, 1), langDicList, doc, crtnum, runlist[m]);
                            break;
                        }

                    }
                    else
                    {
                        // An ordinary character checks the run at once, and the break then ends
                        // the scan of that run.
                        CheckCharFont(fileName, para, font, valText.Substring(j, 1), langDicList, doc, crtnum, runlist[m]);
                        break;
                    }

                }
            }
        }
        /// <summary>
        /// When a run is given, checkchar becomes the whole run text. There is no duplicate test,
        /// because CheckParagraphChars sends each run here at most once.
        /// </summary>
        private void CheckCharFont(string fileName, Paragraph paraFind, Aspose.Words.Font font, string checkchar, FormatInfo langDicList, Document doc, int crtnum, Run runval = null)
        {
            if (runval != null) checkchar = runval.Text;
            // If there is no format entry for the paragraph, nothing is reported.
            ParagraphFormatInfo Lang_Zone_info = CommonData.getLangZoneByParaIndex(doc.FirstSection.Body, paraFind, langDicList);
            if (Lang_Zone_info == null)
            {
                return;
            }
            // This branch is reached only when no run is passed. Here the 正文 style's far-east font
            // goes into DestionationValue, and the source value is empty.
            if (runval == null)
            {
                DocErrorPoint docErrorPointVo = new DocErrorPoint();
                docErrorPointVo.Document = doc;
                docErrorPointVo.Paragraph = paraFind;
                docErrorPointVo.SourceRun = paraFind.Runs[0];
                docErrorPointVo.CheckResult = CalroVo.AnBiao.Core.Model.GlobalContext.CheckResult.ERROR;
                docErrorPointVo.ErrorMsg = i18n("当前段落字体设置有问题,显示:{0}-{1}位置的格式错误其余{2}的格式中最多为:{3}", fileName, crtnum + 1, Lang_Zone_info.FormatInfo.ChinaFontName, "ParagraphFontCheck");
                docErrorPointVo.ErrorSourceValue = "";
                docErrorPointVo.DestionationValue = doc.Styles["正文"].Font.NameFarEast;
                rtnErrorMsgLst.Add(docErrorPointVo);
                return;
            }
            // The trimmed far-east name is passed through GetFEAlterCharOfWest with the zone's
            // LangName. The result must equal ChinaFontName exactly, using ordinal, case-sensitive
            // comparison.
            string fontname = runval.Font.NameFarEast.Trim();
            string localFontName = CommonData.GetFEAlterCharOfWest(fontname, Lang_Zone_info.FormatInfo.LangName);
            // ASCII and every other language type go through the same comparison and record the
            // same fields.
            if (Lang_Zone_info.FormatInfo.LangType == LANGTYPE.ASCII)
            {
                //英文
                if (!Lang_Zone_info.FormatInfo.ChinaFontName.Equals(localFontName))
                {
                    DocErrorPoint docErrorPointVo = new DocErrorPoint();
                    docErrorPointVo.Document = doc;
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
            else
            {
                if (!Lang_Zone_info.FormatInfo.ChinaFontName.Equals(localFontName))
                {
                    DocErrorPoint docErrorPointVo = new DocErrorPoint();
                    docErrorPointVo.Document = doc;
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
        /// Reads font.Name and font.Size, not the far-east name. Findings are anchored on the
        /// paragraph's first run and use the paragraph's character range.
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
            // On OTHERASSIC, only the name is compared, against EnglishFontName.
            if (Lang_Zone_info.FormatInfo.LangType == LANGTYPE.OTHERASSIC)
            {
                //英文
                if (!fontname.Equals(Lang_Zone_info.FormatInfo.EnglishFontName))
                {
                    DocErrorPoint docErrorPointVo = new DocErrorPoint();
                    docErrorPointVo.Document = doc;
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
                if (!Lang_Zone_info.FormatInfo.ChinaFontName.Equals(fontname))
                {
                    // On this branch, a finding needs a name mismatch against ChinaFontName. A
                    // size difference alone adds nothing; it only adds size details to a finding
                    // that already exists.
                    DocErrorPoint docErrorPointVo = new DocErrorPoint();
                    docErrorPointVo.Document = doc;
                    docErrorPointVo.Paragraph = paraFind;
                    docErrorPointVo.SourceRun = paraFind.Runs[0];
                    docErrorPointVo.CheckResult = CalroVo.AnBiao.Core.Model.GlobalContext.CheckResult.ERROR;
                    docErrorPointVo.ErrorMsg = i18n("当前检查段落文字中字符特定位置非西文字体错误，最多为{0},范围为{1}-{2}", Lang_Zone_info.FormatInfo.ChinaFontName + fontname, paraFind.Range.Start, paraFind.Range.End);
                    docErrorPointVo.ErrorSourceValue = fontname;
                    docErrorPointVo.DestionationValue = Lang_Zone_info.FormatInfo.ChinaFontName;
                    if (fontsize != Lang_Zone_info.FormatInfo.FontSize)
                    {
                        docErrorPointVo.ErrorMsg += i18n("当前检查段落文字中字符特定位置非西文字号错误，最多为{0},范围为{1}-{2}", Lang_Zone_info.FormatInfo.FontSize, paraFind.Range.Start, paraFind.Range.End);
                        docErrorPointVo.ErrorMsg = Lang_Zone_info.FormatInfo.FontSize.ToString();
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
