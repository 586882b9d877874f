/*
 * Checks and rewrites first-line indents of numbered level-2 titles, and, when wenhao revision or
 * secret-project checking is on, of other body paragraphs. Check first sets spelling flags on the
 * whole document, then walks GetBodyParagraphs within the GetStart–GetEnd range and blanks 摘要 in
 * each first run. It compares a level-2 title's indent with BodyMaxFirstLineIndent and then
 * rewrites it. Other paragraphs go through FirstLineIndentBodyTempMethod, whose message includes
 * the measured indent. Optimize repeats the walk with rewrites only. SetTitleStyle compares fonts
 * with formatInfo.Body into rtnErrorMsgLst, which Check does not return.
 */
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 二级标题首行缩进检查类（继承自CheckBase）
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]

    public class TitleFirstLineIndentLevel2CheckClass : CheckBase
    {
        /// <summary>
        /// Only SetTitleStyle adds to this list. It grows across calls on the same instance and is
        /// separate from the list Check returns.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        /// <summary>
        /// 检查方法
        /// </summary>
        /// <param name="taskName">任务名称</param>
        /// <param name="doc">word文档对象</param>
        /// <param name="reslutInfo">冗余参数</param>
        /// <param name="formatInfo">format配置文件</param>
        /// <param name="layoutCollector">布局收集器</param>
        /// <param name="slidepage">冗余参数</param>
        /// <returns></returns>
        public override CheckMsg Check(string taskName, Document doc, object reslutInfo, FormatInfo formatInfo, LayoutCollector layoutCollector, int slidepage)
        {
            // These run before the try, so an exception here leaves Check instead of producing the
            // failure message below.
            IgnoreSpellingErrors(doc, formatInfo);
            IgnoreSpellingErrorsOfRuns(doc, formatInfo);

            try
            {

                // start and end gate the walk and are passed to HasNumberList for each title.
                var start = GetStart(doc, formatInfo);
                var end = GetEnd(doc, formatInfo);
                // The logged count covers only the first section's body, while the walk uses
                // GetBodyParagraphs.
                LoggerWriter.Debug($"{GetType().Name} doc body {doc.FirstSection.Body.Paragraphs.Count}");
                var headingParas = GetBodyParagraphs(doc, formatInfo);
                List<DocErrorPoint> lstMsg = new List<DocErrorPoint>();
                LoggerWriter.Debug($"{GetType().Name} Paragraphs {headingParas.Count}");

                // When start is not before end, nothing is examined and the check passes.
                if (start < end)
                {
                    foreach (var paraWithIndex in headingParas.Select((paragraph, index) => new { paragraph, index }))
                    {
                        // Every paragraph gets its spelling flags before it is classified.
                        IgnoreSpellingErrors(paraWithIndex.paragraph, formatInfo);
                        IgnoreSpellingErrorsOfRuns(paraWithIndex.paragraph, formatInfo);

                        // This edits the document itself, and only the first run is searched. A
                        // paragraph with no runs is left as it is.
                        if (formatInfo.TitleType12IndentCriteria == AnBiao.Enums.NumberingPart.IgnoreLabel && paraWithIndex.paragraph.Runs.Count > 0)
                        {
                            //官方要求：将摘要两字置空，但任何后续的检查都不会受到影响。经调研，只有首行缩进第二点跳过对“摘要”的检查
                            paraWithIndex.paragraph.Runs[0].Text = Regex.Replace(paraWithIndex.paragraph.Runs[0].Text, "摘\\s*要", "");
                        }

                        // Only level-2 numbered titles are handled here. Their indent is read
                        // before SetParagraphIndent writes it, so the comparison sees the indent as found.
                        if (WordHelper.IsTitle(paraWithIndex.paragraph, formatInfo))
                        {
                            //IsTitle是否序号标题
                            if (paraWithIndex.paragraph.ParagraphFormat.OutlineLevel == Aspose.Words.OutlineLevel.Level2 && WordHelper.HasNumberList(paraWithIndex.paragraph, start, end))
                            {

                                //当标题和段落项目数相同时
                                WordHelper.IgnoreSpellingErrors(paraWithIndex.paragraph, formatInfo);
                                // Level-2 titles have the flags set a second time, through
                                // WordHelper.
                                WordHelper.IgnoreSpellingErrorsOfRuns(paraWithIndex.paragraph, formatInfo);
                                Paragraph bodyPara = null;
                                // Both sides are rounded to two places, to even, with the maximum
                                // first converted from centimetres to points.
                                if (Math.Round((bodyPara != null && bodyPara.ParagraphFormat.FirstLineIndent > 0 ? bodyPara.ParagraphFormat.FirstLineIndent : NumberUtils.CentiMeter2Pount(formatInfo.BodyMaxFirstLineIndent)), 2) < Math.Round(paraWithIndex.paragraph.ParagraphFormat.FirstLineIndent, 2))
                                {

                                    // Reported with WrongParaIndent as the type and the centimetre
                                    // setting as the expected text. No paragraph text or page is
                                    // attached.
                                    lstMsg.Add(new DocErrorPoint(taskName, "章节标题第12条", "“第" + NumberUtils.IntToCnString((int)formatInfo.TitleFirstLevelNumberCount) + "章-第" + NumberUtils.IntToCnString((int)formatInfo.TitleSecondLevelNumberCount) + "节、拼音和英文段落”，首行缩进错误，应采用统一的首行缩进0.74cm！", ReviewResultType.WrongParaIndent.ToString(), formatInfo.BodyMaxFirstLineIndent.ToString()));
                                }
                                else
                                {
                                    // false is passed explicitly, which matches the parameter's
                                    // default.
                                    FirstLineIndentBodyTempMethod(formatInfo, lstMsg, paraWithIndex.paragraph, doc, layoutCollector, taskName, false);
                                }
                                // The indent is rewritten after the comparison, whether or not an
                                // error was added.
                                WordHelper.SetParagraphIndent(paraWithIndex.paragraph, formatInfo.TitleMinFirstLineIndent, formatInfo.TitleMaxFirstLineIndent);

                            }
                        }
                        else
                        {
                            // Non-title paragraphs are measured only under wenhao revision or
                            // secret-project checking.
                            if (!(formatInfo.CheckWenhaoRevision || formatInfo.IsSecretProject)) continue;

                            // An exception on one paragraph skips it. Errors already added stay in
                            // lstMsg.
                            try
                            {

                                if (paraWithIndex.paragraph.ListFormat.ListLevelNumber != null)
                                {

                                    if (WordHelper.IsWenhaoListLevel1(paraWithIndex.paragraph, formatInfo, 0))
                                    {
                                        // A fresh CheckBase is created only to call
                                        // IfParaInFirstCell. Both arms make the same call with the
                                        // default toBody.
                                        CheckBase tableUtils = new CheckBase();
                                        if (tableUtils.IfParaInFirstCell(paraWithIndex.paragraph) || WordHelper.IsParaInTextBox(paraWithIndex.paragraph))
                                            FirstLineIndentBodyTempMethod(formatInfo, lstMsg, paraWithIndex.paragraph, doc, layoutCollector, taskName);
                                        else
                                        {
                                            FirstLineIndentBodyTempMethod(formatInfo, lstMsg, paraWithIndex.paragraph, doc, layoutCollector, taskName);
                                        }
                                    }
                                    else
                                    {
                                        CheckBase tableUtils = new CheckBase();
                                        // Inside a table's first cell or a text box, toBody is
                                        // passed as true. Elsewhere it defaults to false.
                                        if (tableUtils.IfParaInFirstCell(paraWithIndex.paragraph) || WordHelper.IsParaInTextBox(paraWithIndex.paragraph))
                                            FirstLineIndentBodyTempMethod(formatInfo, lstMsg, paraWithIndex.paragraph, doc, layoutCollector, taskName, true);
                                        else
                                        {
                                            FirstLineIndentBodyTempMethod(formatInfo, lstMsg, paraWithIndex.paragraph, doc, layoutCollector, taskName);
                                        }
                                    }
                                }
                                else
                                {
                                    CheckBase tableUtils = new CheckBase();
                                    // The same toBody choice applies in this branch: true for
                                    // first cells and text boxes, the default otherwise.
                                    if (tableUtils.IfParaInFirstCell(paraWithIndex.paragraph) || WordHelper.IsParaInTextBox(paraWithIndex.paragraph))
                                        FirstLineIndentBodyTempMethod(formatInfo, lstMsg, paraWithIndex.paragraph, doc, layoutCollector, taskName, true);
                                    else
                                    {
                                        FirstLineIndentBodyTempMethod(formatInfo, lstMsg, paraWithIndex.paragraph, doc, layoutCollector, taskName);
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                continue;
                            }
                        }
                    }
                }

                // Any collected error gives a failing result that carries the count and the list.
                if (lstMsg.Count > 0)
                {
                    return new CheckMsg("章节标题首行缩进", taskName, lstMsg.Count, "章节标题首行缩进存在问题", lstMsg);
                }
                else
                {
                    // A passing result still carries WrongContent as its type string, with an
                    // empty detail.
                    return new CheckMsg("章节标题首行缩进", taskName, ReviewResultType.WrongContent.ToString(), "章节标题首行缩进检查通过", "");

                }
            }
            catch (Exception ex)
            {
                // The inner exception's message is used only when it exists and is not blank.
                // Otherwise the outer message is used.
                return new CheckMsg(20002, "章节标题首行缩进检查失败", $"章节标题首行缩进检查执行失败：\n{(string.IsNullOrWhiteSpace(ex.InnerException?.Message) ? ex.Message : ex.InnerException.Message)}");
            }
        }


        /// <summary>
        /// 优化方法
        /// </summary>
        /// <param name="doc">word文档对象</param>
        /// <param name="reslutInfo">冗余参数</param>
        /// <param name="formatInfo">format配置文件</param>
        /// <param name="layoutCollector">布局收集器</param>
        /// <param name="slidepage">冗余参数</param>
        /// <returns></returns>
        public override CheckMsg Optimize(Document doc, object reslutInfo, FormatInfo formatInfo, LayoutCollector layoutCollector, int slidepage)
        {
            try
            {
                // Converted to int for HasNumberList. An out-of-range value throws and is caught
                // below.
                var start = Convert.ToInt32(GetStart(doc, formatInfo));
                var end = Convert.ToInt32(GetEnd(doc, formatInfo));
                var headingParas = GetBodyParagraphs(doc, formatInfo);
                // Unlike Check, there is no start-before-end guard, so rewrites happen even for an
                // empty range.
                foreach (Paragraph paragraph in headingParas)
                {
                    if (WordHelper.IsTitle(paragraph, formatInfo))
                    {
                        if (paragraph.ParagraphFormat.OutlineLevel == Aspose.Words.OutlineLevel.Level2 && WordHelper.HasNumberList(paragraph, Convert.ToInt32(start), Convert.ToInt32(end)))
                        {
                            // This is the same rewrite Check applies to level-2 numbered titles.
                            WordHelper.SetParagraphIndent(paragraph, formatInfo.TitleMinFirstLineIndent, formatInfo.TitleMaxFirstLineIndent);
                        }
                    }
                    else
                    {
                        // Other paragraphs are rewritten only under wenhao revision or
                        // secret-project checking.
                        if (!(formatInfo.CheckWenhaoRevision || formatInfo.IsSecretProject)) continue;
                        try
                        {
                            if (paragraph.ListFormat.ListLevelNumber != null)
                            {
                                // Level-1 wenhao paragraphs in a first cell or text box get only
                                // the indent. Elsewhere they also get SetParagraphFont and
                                // spelling flags.
                                if (WordHelper.IsWenhaoListLevel1(paragraph, formatInfo, 0))
                                {
                                    CheckBase tableUtils = new CheckBase();
                                    if (tableUtils.IfParaInFirstCell(paragraph) || WordHelper.IsParaInTextBox(paragraph))
                                        WordHelper.SetParagraphIndent(paragraph, formatInfo.BodyMaxFirstLineIndent);
                                    else
                                    {
                                        WordHelper.SetParagraphIndent(paragraph, formatInfo.BodyMaxFirstLineIndent);
                                        // SetParagraphFont is passed the same
                                        // BodyMaxFirstLineIndent value as the indent call above.
                                        WordHelper.SetParagraphFont(paragraph, formatInfo.BodyMaxFirstLineIndent);
                                        WordHelper.IgnoreSpellingErrors(paragraph, formatInfo);
                                        WordHelper.IgnoreSpellingErrorsOfRuns(paragraph, formatInfo);
                                    }
                                }
                                else
                                {
                                    CheckBase tableUtils = new CheckBase();
                                    // Both arms write the same indent, so other list levels always
                                    // end at BodyMaxFirstLineIndent.
                                    if (tableUtils.IfParaInFirstCell(paragraph) || WordHelper.IsParaInTextBox(paragraph))
                                        WordHelper.SetParagraphIndent(paragraph, formatInfo.BodyMaxFirstLineIndent);
                                    else
                                    {
                                        WordHelper.SetParagraphIndent(paragraph, formatInfo.BodyMaxFirstLineIndent);

                                    }
                                }
                            }
                            else
                            {
                                CheckBase tableUtils = new CheckBase();
                                // The indent is always set in this branch. Spelling flags are
                                // added only outside first cells and text boxes.
                                if (tableUtils.IfParaInFirstCell(paragraph) || WordHelper.IsParaInTextBox(paragraph))
                                    WordHelper.SetParagraphIndent(paragraph, formatInfo.BodyMaxFirstLineIndent);
                                else
                                {
                                    WordHelper.SetParagraphIndent(paragraph, formatInfo.BodyMaxFirstLineIndent);

                                    WordHelper.IgnoreSpellingErrors(paragraph, formatInfo);
                                    WordHelper.IgnoreSpellingErrorsOfRuns(paragraph, formatInfo);
                                }
                            }
                        }
                        catch (Exception ee)
                        {
                            // A paragraph that throws is skipped. Changes already written to it
                            // stay.
                            continue;
                        }

                    }
                }

                // Runs once over the whole document after all paragraphs are processed.
                WordHelper.RemoveNotoneIndent(doc);
                // A successful run returns only the check name.
                return new CheckMsg("章节标题首行缩进");
            }
            catch (Exception ex)
            {
                // Optimize failures use code 10012, with the same rule for choosing the inner or
                // outer message.
                return new CheckMsg(10012, "章节标题首行缩进优化失败", $"章节标题首行缩进优化执行失败：\n{(string.IsNullOrWhiteSpace(ex.InnerException?.Message) ? ex.Message : ex.InnerException.Message)}");
            }
        }



        /// <summary>
        /// 修改段落缩减值
        /// </summary>
        /// <param name="formatInfo"></param>
        /// <param name="errorPoints"></param>
        /// <param name="paragraphItem"></param>
        /// <param name="doc"></param>
        /// <param name="layoutCollector"></param>
        /// <param name="taskName"></param>
        /// <param name="toBody"></param>
        private void FirstLineIndentBodyTempMethod(FormatInfo formatInfo, List<DocErrorPoint> errorPoints, Paragraph paragraphItem, Document doc, LayoutCollector layoutCollector, string taskName, bool toBody = false)
        {
            // Both bounds are inclusive and are converted from centimetres to points before the
            // comparison.
            double nowIndent = paragraphItem.ParagraphFormat.FirstLineIndent;
            //原本区间为[0.94-2，0.5-1.41]误报较多，平方文档要求首行缩进统一为0.74厘米调整至0.74-0.1,0.74+0.15,后续如有调整请修改。
            if (nowIndent < NumberUtils.CentiMeter2Pount(formatInfo.BodyMinFirstLineIndent) || nowIndent > NumberUtils.CentiMeter2Pount(formatInfo.BodyMaxFirstLineIndent))
            {
                // The expected value shown is the maximum in points, not the centimetre setting.
                double showValue = NumberUtils.CentiMeter2Pount(formatInfo.BodyMaxFirstLineIndent);
                // The paragraph content leads the message, followed by the measured indent in
                // points, e.g. a paragraph at 40 pt reads …首行缩进40不符合规范…. No page is attached.
                var row = WordHelper.GetParagraphContent(paragraphItem, formatInfo);
                errorPoints.Add(new DocErrorPoint(taskName, "章节标题段落格式", $"{row}首行缩进{nowIndent}不符合规范，应采用统一的首行缩进0.74cm", ReviewResultType.WrongParaIndent.ToString(), showValue.ToString(), paragraphItem.GetText()));
            }
        }

        /// <summary>
        /// 设置标题样式
        /// </summary>
        /// <param name="taskName"></param>
        /// <param name="paragraph"></param>
        /// <param name="font"></param>
        /// <param name="message"></param>
        /// <param name="formatInfo"></param>
        /// <param name="doc"></param>
        /// <param name="paraIndex"></param>
        /// <param name="run"></param>
        private void SetTitleStyle(string taskName, Paragraph paragraph, Font font, string message, FormatInfo formatInfo, Document doc, int paraIndex, Aspose.Words.Run run = null)
        {
            // When a run is given, its font replaces the font argument, so that run's formatting
            // is compared.
            if (run != null)
            {
                font = run.Font;
            }

            // The page index is taken without the layout collector and is attached only to a
            // report.
            var pageIndex = WordHelper.GetParagraphPageIndex(paragraph);

            // Each mismatch below sets checkRes to false and appends a phrase joined by 、. For
            // example, wrong Chinese font and bold give 中文字体为“X”、字体是否加粗：True.
            bool checkRes = true;
            var messageDetail = "";
            var messageDetailDetail = "";

            if (font.AsciiFontName != formatInfo.Body.AsciiFontName)
            {
                messageDetailDetail = $"英文字体为“{font.AsciiFontName}”";
                checkRes = false;
            }
            if (font.FarEastFontName != formatInfo.Body.FarEastFontName)
            {
                if (string.IsNullOrWhiteSpace(messageDetailDetail))
                {
                    messageDetailDetail = $"中文字体为“{font.FarEastFontName}”";
                }
                else
                {
                    messageDetailDetail = $"{messageDetailDetail}、中文字体为“{font.FarEastFontName}”";
                }
                checkRes = false;
            }
            // Size uses AlmostEqual, while font names and bold are compared exactly.
            if (!AlmostEqual(font.Size, formatInfo.Body.Size))
            {
                if (string.IsNullOrWhiteSpace(messageDetailDetail))
                {
                    messageDetailDetail = $"字体大小为{font.Size}磅";
                }
                else
                {
                    messageDetailDetail = $"{messageDetailDetail}、字体大小为{font.Size}磅";
                }
                checkRes = false;
            }
            if (font.Bold != formatInfo.Body.Bold)
            {
                if (string.IsNullOrWhiteSpace(messageDetailDetail))
                {
                    messageDetailDetail = $"字体是否加粗：{font.Bold.ToString()}";
                }
                else
                {
                    messageDetailDetail = $"{messageDetailDetail}、字体是否加粗：{font.Bold.ToString()}";
                }
                checkRes = false;
            }
            // The paragraph content prefixes the reported message. It is computed even when
            // nothing is reported.
            var row = WordHelper.GetParagraphContent(paragraph, formatInfo);
            // A report is made only when some property differs and the beFormat flag from
            // CheckBase is set.
            if (checkRes == false && beFormat)
            {
                messageDetail = row + messageDetailDetail;

                // The expected value is formatInfo.BodyNotNumbering as text, and the page index
                // from above is attached.
                rtnErrorMsgLst.Add(new DocErrorPoint(taskName, "章节标题段落格式", messageDetail, ReviewResultType.WrongParaFormat.ToString(), formatInfo.BodyNotNumbering.ToString(), paragraph.GetText(), pageIndex));
            }
        }

        /// <summary>
        /// 获取检查详情
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo info) => null;
    }

}
