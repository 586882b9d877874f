/*
 * Checks and rewrites first-line indents of numbered level-1 chapter titles, and, when wenhao
 * revision or secret-project checking is on, of other body paragraphs. Check walks
 * GetBodyParagraphs within the GetStart–GetEnd range and blanks 摘要 in each first run. It compares
 * a title's indent with BodyMaxFirstLineIndent and then rewrites it. Other paragraphs go through
 * FirstLineIndentBodyTempMethod, which tests the indent against the body minimum–maximum range in
 * points. Optimize repeats the walk with rewrites only. SetTitleStyle compares fonts with
 * formatInfo.Body and appends to rtnErrorMsgLst, a list that Check does not return.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Bizlogic.CheckPoint;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 一级标题首行缩进检查类（继承自CheckBase）④分级标题格式
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleFirstLineIndentLevel1CheckClass : CheckBase
    {
        /// <summary>
        /// Only SetTitleStyle adds to this list. It grows across calls on the same instance and is
        /// separate from the errors Check returns.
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
            try
            {
                // start and end come from CheckBase. They gate the walk and bound HasNumberList
                // for each title.
                var start = GetStart(doc, formatInfo);
                var end = GetEnd(doc, formatInfo);
                // The logged count covers only the first section's body, while the walk below uses
                // GetBodyParagraphs.
                LoggerWriter.Debug($"{GetType().Name} doc body {doc.FirstSection.Body.Paragraphs.Count}");
                var headingParas = GetBodyParagraphs(doc, formatInfo);
                List<DocErrorPoint> errorPoints = new List<DocErrorPoint>();
                LoggerWriter.Debug($"{GetType().Name} Paragraphs {headingParas.Count}");

                // When start is not before end, no paragraph is examined and the check passes with
                // no errors.
                if (start < end)
                {
                    foreach (var paraWithIndex in headingParas.Select((paragraph, index) => new { paragraph, index }))
                    {
                        // Spelling flags are set on every paragraph before it is classified, title
                        // or not.
                        IgnoreSpellingErrors(paraWithIndex.paragraph, formatInfo);
                        IgnoreSpellingErrorsOfRuns(paraWithIndex.paragraph, formatInfo);

                        // This edits the document itself, and only the first run is searched. A
                        // paragraph with no runs is left as it is.
                        if (formatInfo.TitleType12IndentCriteria == AnBiao.Enums.NumberingPart.IgnoreLabel && paraWithIndex.paragraph.Runs.Count > 0)
                        {
                            //官方要求：将摘要两字置空，但任何后续的检查都不会受到影响。经调研，只有首行缩进第二点跳过对“摘要”的检查
                            paraWithIndex.paragraph.Runs[0].Text = Regex.Replace(paraWithIndex.paragraph.Runs[0].Text, "摘\\s*要", "");
                        }

                        // For level-1 numbered titles the indent is read before SetParagraphIndent
                        // writes it, so the comparison sees the document's own value.
                        if (IsTitle(paraWithIndex.paragraph, formatInfo))
                        {
                            //IsTitle是否序号标题
                            if (paraWithIndex.paragraph.ParagraphFormat.OutlineLevel == Aspose.Words.OutlineLevel.Level1 && HasNumberList(paraWithIndex.paragraph, start, end))
                            {

                                //当标题和段落项目数相同时
                                Paragraph bodyPara = null;
                                // The error fires when the title's indent, rounded to two places,
                                // exceeds the converted maximum. For example, if the maximum
                                // converts to 25.51 pt, an indent of 25.51 goes on to the range
                                // test and 25.52 is reported here.
                                if (Math.Round((bodyPara != null && bodyPara.ParagraphFormat.FirstLineIndent > 0 ? bodyPara.ParagraphFormat.FirstLineIndent : NumberUtils.CentiMeter2Pount(formatInfo.BodyMaxFirstLineIndent)), 2) < Math.Round(paraWithIndex.paragraph.ParagraphFormat.FirstLineIndent, 2))
                                {
                                    // Reported with WrongContent as the type and the centimetre
                                    // setting as text for the expected value. No paragraph text or
                                    // page is attached.
                                    errorPoints.Add(new DocErrorPoint(taskName, "章节标题第12条", "“第" + NumberUtils.IntToCnString((int)formatInfo.TitleFirstLevelNumberCount) + "章-第" + NumberUtils.IntToCnString((int)formatInfo.TitleSecondLevelNumberCount) + "节、拼音和英文段落”，首行缩进错误，应采用统一的首行缩进0.74cm！", ReviewResultType.WrongContent.ToString(), formatInfo.BodyMaxFirstLineIndent.ToString()));
                                }
                                else
                                {
                                    // An indent at or below the maximum still goes through the
                                    // full range test, so one below the minimum is reported there.
                                    FirstLineIndentBodyTempMethod(formatInfo, errorPoints, paraWithIndex.paragraph, taskName, doc);
                                }
                                // The indent is written after the comparison, whether or not the
                                // title was reported, so the document changes during Check.
                                SetParagraphIndent(paraWithIndex.paragraph, formatInfo.TitleMinFirstLineIndent, formatInfo.TitleMaxFirstLineIndent);
                            }
                        }
                        else
                        {
                            // Non-title paragraphs are measured only under wenhao revision or
                            // secret-project checking. Otherwise they keep only the spelling flags
                            // and 摘要 removal.
                            if (!(formatInfo.CheckWenhaoRevision || formatInfo.IsSecretProject)) continue;

                            // A failure on one paragraph skips just that paragraph. Errors already
                            // collected stay.
                            try
                            {
                                if (paraWithIndex.paragraph.ListFormat.ListLevelNumber != null)
                                {
                                    if (IsWenhaoListLevel1(paraWithIndex.paragraph, formatInfo, 0))
                                    {
                                        // Level-1 list paragraphs are measured before their
                                        // indent is rewritten.
                                        FirstLineIndentBodyTempMethod(formatInfo, errorPoints, paraWithIndex.paragraph, taskName, doc);
                                        // After measuring, the level-1 list paragraph's indent is
                                        // set to BodyMaxFirstLineIndent. Its level is not changed
                                        // here.
                                        SetParagraphIndent(paraWithIndex.paragraph, formatInfo.BodyMaxFirstLineIndent);
                                    }
                                    else
                                    {
                                        // Other list levels are measured and left unchanged.
                                        FirstLineIndentBodyTempMethod(formatInfo, errorPoints, paraWithIndex.paragraph, taskName, doc);
                                    }
                                }
                                else
                                {
                                    // Paragraphs in this branch are measured only.
                                    FirstLineIndentBodyTempMethod(formatInfo, errorPoints, paraWithIndex.paragraph, taskName, doc);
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
                if (errorPoints.Count > 0)
                {
                    return new CheckMsg("章节标题首行缩进", taskName, errorPoints.Count, "章节标题首行缩进存在问题", errorPoints);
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
                // IsNullOrWhiteSpace falls back to the outer message when the inner exception is
                // missing or its message is blank.
                return new CheckMsg(20002, "章节标题首行缩进检查失败", "章节标题首行缩进检查执行失败：\n" + (string.IsNullOrWhiteSpace(ex.InnerException?.Message) ? ex.Message : ex.InnerException.Message));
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
                // below with code 10012.
                var start = Convert.ToInt32(GetStart(doc, formatInfo));
                var end = Convert.ToInt32(GetEnd(doc, formatInfo));
                var headingParas = GetBodyParagraphs(doc, formatInfo);
                // There is no start-before-end guard here, so rewrites happen even when Check
                // would have skipped the walk.
                foreach (Paragraph paragraph in headingParas)
                {
                    if (IsTitle(paragraph, formatInfo))
                    {
                        if (paragraph.ParagraphFormat.OutlineLevel == Aspose.Words.OutlineLevel.Level1 && HasNumberList(paragraph, Convert.ToInt32(start), Convert.ToInt32(end)))
                        {
                            // This is the same rewrite Check applies to level-1 numbered titles.
                            SetParagraphIndent(paragraph, formatInfo.TitleMinFirstLineIndent, formatInfo.TitleMaxFirstLineIndent);
                        }
                    }
                    else
                    {
                        // Other paragraphs are rewritten only when wenhao revision or
                        // secret-project checking is on.
                        if (!(formatInfo.CheckWenhaoRevision || formatInfo.IsSecretProject)) continue;
                        try
                        {
                            if (paragraph.ListFormat.ListLevelNumber != null)
                            {
                                // Matches a document style named like the list, other than 147
                                // SCLR psubtitle. A paragraph with no list or an unnamed list
                                // matches no style.
                                if (doc.Styles.Any(t => t.Name.Trim() == paragraph.ListFormat.List?.Name?.Trim() && t.Name.Trim() != "147 SCLR psubtitle"))
                                {
                                    // Level-1 wenhao paragraphs get the indent and spelling flags.
                                    // Then any style-matched paragraph outside a table's first
                                    // cell and outside a text box is indented again.
                                    if (IsWenhaoListLevel1(paragraph, formatInfo, 0))
                                    {
                                        SetParagraphIndent(paragraph, formatInfo.BodyMaxFirstLineIndent);
                                        IgnoreSpellingErrors(paragraph, formatInfo);
                                        IgnoreSpellingErrorsOfRuns(paragraph, formatInfo);
                                    }
                                    // Paragraphs in a table's first cell or in a text box stop
                                    // here.
                                    if (tableUtils.IfParaInFirstCell(paragraph) || IsParaInTextBox(paragraph)) continue;
                                    else
                                    {
                                        SetParagraphIndent(paragraph, formatInfo.BodyMaxFirstLineIndent);
                                    }
                                }
                                else
                                {
                                    // Outside first cells and text boxes, level-1 wenhao
                                    // paragraphs also get SetParagraphLevel and spelling flags.
                                    // Inside them, only the indent is written.
                                    if (IsWenhaoListLevel1(paragraph, formatInfo, 0))
                                    {
                                        if (tableUtils.IfParaInFirstCell(paragraph) || IsParaInTextBox(paragraph))
                                        {
                                            SetParagraphIndent(paragraph, formatInfo.BodyMaxFirstLineIndent);
                                        }
                                        else
                                        {
                                            SetParagraphIndent(paragraph, formatInfo.BodyMaxFirstLineIndent);
                                            SetParagraphLevel(paragraph, formatInfo.BodyMaxFirstLineIndent);
                                            IgnoreSpellingErrors(paragraph, formatInfo);
                                            IgnoreSpellingErrorsOfRuns(paragraph, formatInfo);
                                        }
                                    }
                                    else
                                    {
                                        // Both arms write the same indent, so every paragraph in
                                        // this branch ends at BodyMaxFirstLineIndent.
                                        if (tableUtils.IfParaInFirstCell(paragraph) || IsParaInTextBox(paragraph))
                                        {
                                            SetParagraphIndent(paragraph, formatInfo.BodyMaxFirstLineIndent);
                                        }
                                        else
                                        {
                                            SetParagraphIndent(paragraph, formatInfo.BodyMaxFirstLineIndent);

                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The indent is always set in this branch. Spelling flags are
                                // added only outside first cells and text boxes.
                                if (tableUtils.IfParaInFirstCell(paragraph) || IsParaInTextBox(paragraph))
                                {
                                    SetParagraphIndent(paragraph, formatInfo.BodyMaxFirstLineIndent);
                                }
                                else
                                {
                                    SetParagraphIndent(paragraph, formatInfo.BodyMaxFirstLineIndent);

                                    IgnoreSpellingErrors(paragraph, formatInfo);
                                    IgnoreSpellingErrorsOfRuns(paragraph, formatInfo);
                                }

                            }
                        }
                        catch (Exception ee)
                        {
                            // A paragraph that throws is skipped. Changes already made to it stay.
                            continue;
                        }

                    }
                }
                // Runs once over the whole document after all paragraphs are handled.
                RemoveNotoneIndent(doc);
                // A successful run returns only the check name.
                return new CheckMsg("章节标题首行缩进");
            }
            catch (Exception ex)
            {
                // Optimize failures use code 10012, with the same rule for choosing the inner or
                // outer message.
                return new CheckMsg(10012, "章节标题首行缩进优化失败", "章节标题首行缩进优化执行失败：\n" + (string.IsNullOrWhiteSpace(ex.InnerException?.Message) ? ex.Message : ex.InnerException.Message));
            }
        }

        /// <summary>
        /// 修改段落缩减值
        /// </summary>
        /// <param name="formatInfo"></param>
        /// <param name="errorPoints"></param>
        /// <param name="paragraphItem"></param>
        /// <param name="taskName"></param>
        /// <param name="doc"></param>
        private void FirstLineIndentBodyTempMethod(FormatInfo formatInfo, List<DocErrorPoint> errorPoints, Paragraph paragraphItem, string taskName, Document doc)
        {
            // FirstLineIndent is in points, and both centimetre limits are converted before
            // comparing. The bounds are inclusive, so an indent equal to either converted limit
            // passes. This method only adds an error and does not change the indent.
            double nowIndent = paragraphItem.ParagraphFormat.FirstLineIndent;
            //原本区间为[0.94-2，0.5-1.41]误报较多，平方文档要求首行缩进统一为0.74厘米调整至0.74-0.1,0.74+0.15,后续如有调整请修改。
            if (nowIndent < NumberUtils.CentiMeter2Pount(formatInfo.BodyMinFirstLineIndent) || nowIndent > NumberUtils.CentiMeter2Pount(formatInfo.BodyMaxFirstLineIndent))
            {
                // The expected value shown is the converted maximum in points. The message does
                // not include the actual indent, and no page is attached.
                double showValue = NumberUtils.CentiMeter2Pount(formatInfo.BodyMaxFirstLineIndent);
                errorPoints.Add(new DocErrorPoint(taskName, "章节标题段落格式", "首行缩进不符合规范", ReviewResultType.WrongParaIndent.ToString(), showValue.ToString(), paragraphItem.GetText()));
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
            // When a run is given, its font replaces the font argument, so that run's own
            // formatting is compared.
            if (run != null)
            {
                font = run.Font;
            }

            // The page index is taken without the layout collector, only to be attached to a
            // report.
            var pageIndex = WordHelper.GetParagraphPageIndex(paragraph);

            // Each mismatch below sets checkRes to false and appends a phrase joined by 、. For
            // example, a wrong ASCII font and size produce 英文字体为“X”、字体大小为14磅.
            bool checkRes = true;
            var messageDetail = "";
            var messageDetailDetail = "";

            if (font.AsciiFontName != formatInfo.Body.AsciiFontName)
            {
                messageDetailDetail = "英文字体为“" + font.AsciiFontName + "”";
                checkRes = false;
            }
            if (font.FarEastFontName != formatInfo.Body.FarEastFontName)
            {
                if (string.IsNullOrWhiteSpace(messageDetailDetail))
                {
                    messageDetailDetail = "中文字体为“" + font.FarEastFontName + "”";
                }
                else
                {
                    messageDetailDetail = messageDetailDetail + "、中文字体为“" + font.FarEastFontName + "”";
                }
                checkRes = false;
            }
            // Size uses AlmostEqual, while font names and bold are compared exactly.
            if (!AlmostEqual(font.Size, formatInfo.Body.Size))
            {
                if (string.IsNullOrWhiteSpace(messageDetailDetail))
                {
                    messageDetailDetail = "字体大小为" + font.Size + "磅";
                }
                else
                {
                    messageDetailDetail = messageDetailDetail + "、字体大小为" + font.Size + "磅";
                }
                checkRes = false;
            }
            if (font.Bold != formatInfo.Body.Bold)
            {
                if (string.IsNullOrWhiteSpace(messageDetailDetail))
                {
                    messageDetailDetail = "字体是否加粗：" + font.Bold.ToString();
                }
                else
                {
                    messageDetailDetail = messageDetailDetail + "、字体是否加粗：" + font.Bold.ToString();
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
